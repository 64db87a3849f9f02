/*
 * Sends messages to the Unity console at a chosen severity, and drops any message below the shared
 * LogLevel threshold unless isForce is set. The short overloads all call the three-argument Log.
 * LogException skips the threshold.
 */
using System;

namespace IAPC.Metro
{
    public static class Logger
    {
        /// <summary>
        /// Declaration order sets the rank INFO &lt; WARNING &lt; ERROR. The &gt;= test in Log
        /// depends on it, so reordering changes which messages pass.
        /// </summary>
        public enum LOG_LEVELS
        {
            INFO,
            WARNING,
            ERROR
        };
        private static LOG_LEVELS logLevel = LOG_LEVELS.INFO;
        public static LOG_LEVELS LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }

        public static void Log(System.Object message, LOG_LEVELS logLevel , bool isForce)
        {
            // The parameter hides the field, so Logger.logLevel reads the threshold. With the
            // threshold at WARNING, INFO is dropped and ERROR passes.
            if(logLevel >= Logger.logLevel || isForce)
            {
                switch(logLevel)
                {
                    case LOG_LEVELS.WARNING:
                        UnityEngine.Debug.LogWarning(message);
                        break;
                    case LOG_LEVELS.ERROR:
                        UnityEngine.Debug.LogError(message);
                        break;
                    default:
                        UnityEngine.Debug.Log(message);
                        break;
                }
            }
        }

        public static void Log(System.Object message)
        {
            Log(message, LOG_LEVELS.INFO , false);
        }

        public static void LogWarning(object message)
        {
            Log(message, LOG_LEVELS.WARNING, false);
        }

        public static void LogError(object message)
        {
            Log(message, LOG_LEVELS.ERROR, false);
        }

        public static void LogException(Exception exp)
        {
            UnityEngine.Debug.LogException(exp);
        }
    }
}
