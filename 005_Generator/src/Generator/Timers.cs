using System.Collections.Generic;
using System.Linq; using System.Text;
using UnityEngine;
namespace Generator
{
    /// <summary>
    /// Timers manager - not Singleton coded - so it can be used as static class.  The reason it's not coded for Singleton usage - is allot of the behavior of this static
    /// class is concerned with GameObjects - but it's not a Monobehavior, so in a sense it is sort of a singleton, but not coded that way - can be transformed into a singleton
    /// if allot of functionality is moved to another singleton class.
    /// </summary>
    static class Timers
    {
        #region Fields

        private static List<UITimer> timers = new List<UITimer>();
        /// <summary>
        /// Counts every timer created since the last ClearAll; ManualUpdate uses it as its loop
        /// bound. It must stay equal to timers.Count.
        /// </summary>
        private static int timerCount = 0;
        private static int timerCurrent = 0;

        #endregion Fields 

        #region Properties

        public static List<UITimer> UITimer
        {
            get { return timers; }
            // Replacing the list leaves timerCount unchanged, so ManualUpdate can then index past
            // the end or skip timers.
            set { timers = value; }
        }
        #endregion Properties 

        #region Methods

        public static void ClearAll()
        {

            foreach (UITimer u in timers)
            {
                GameObject.DestroyImmediate(u.gameObject);
            }
            timerCount = 0;
            timers.Clear();
        }

        /// <summary>
        /// create a timer that counts down
        /// </summary>
        /// <param name="format">Format of the timer</param>
        /// <param name="presetSeconds">Time in seconds to show at start.</param>
        /// <param name="horizontalAlign">Horizontal screen alignment</param>
        /// <param name="verticalAlign">Vertical screen alignment</param>
        /// <param name="posYOffset">Vertical screen offset</param>
        /// <param name="posXOffset">Horizontal screen offset</param>
        /// <returns>Counter that counts down.</returns>
        public static UITimerCountDown CreateCountDown(TimerFormat format, int presetSeconds, EZScreenPlacement.HORIZONTAL_ALIGN horizontalAlign, EZScreenPlacement.VERTICAL_ALIGN verticalAlign, int posYOffset, int posXOffset)
        {
            // Returns the root's own component, whereas the overload below searches children. The
            // format argument is never used in either overload.
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("Assets/" + UI.UIPath() + "/ui_timer_countdown"));
            go.name = "TimerCountDown";
            UITimerCountDown c = go.GetComponent<UITimerCountDown>();
            c.TimerText.Text = TimeHelperS.SSmmm(presetSeconds);
            c.transform.rotation = Quaternion.Euler(0, 0, 0);
            EZScreenPlacement es = c.gameObject.AddComponent<EZScreenPlacement>();
            es.relativeTo.horizontal = horizontalAlign;
            es.relativeTo.vertical = verticalAlign;
            es.screenPos.y = posYOffset;
            es.screenPos.x = posXOffset;
            timers.Add(c);
            timerCount++;
            return c;
        }

        /// <summary>
        /// create a timer that counts down
        /// </summary>
        /// <param name="format">Format of the timer</param>
        /// <param name="presetSeconds">Time in seconds to show at start.</param>
        /// <returns>Counter that counts down.</returns>
        public static UITimerCountDown CreateCountDown(TimerFormat format, int presetSeconds)
        {
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("Assets/" + UI.UIPath() + "/ui_timer_countdown"));
            go.name = "TimerCountDown";
            UITimerCountDown c = go.GetComponentInChildren<UITimerCountDown>();
            c.TimerText.Text = TimeHelperS.SSmmm(presetSeconds);
            c.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            timers.Add(c);
            timerCount++;
            return c;
        }

        /// <summary>
        /// create a timer that counts up
        /// </summary>
        /// <param name="format">Format of the timer</param>
        /// <returns>Counter that counts up.</returns>
        public static UITimerCountUp CreateCountUp(TimerFormat format)
        {
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("Assets/" + UI.UIPath() + "/ui_timer_countup"));
            go.name = "TimerCountUp";
            UITimerCountUp c = go.GetComponentInChildren<UITimerCountUp>();
            c.transform.rotation = Quaternion.Euler(0, 0, 0);
            c.Format = format;
            EZScreenPlacement es = c.gameObject.AddComponent<EZScreenPlacement>();
            es.relativeTo.horizontal = EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER;
            es.relativeTo.vertical = EZScreenPlacement.VERTICAL_ALIGN.SCREEN_TOP;
            // Fixed placement at top centre, 10 units below the screen top.
            es.screenPos.y = -10;
            timers.Add(c);
            timerCount++;
            return c;
        }

        /// <summary>
        /// deals with timers - moving along on screen
        /// all it does is call each timer's update function
        /// </summary>
        public static void ManualUpdate()
        {
            timerCurrent = 0;
            // Loops to timerCount, not timers.Count. A timer created during an update is picked up
            // in the same pass.
            while (timerCurrent < timerCount)
            {
                timers[timerCurrent].ManualUpdate();
                timerCurrent++;
            }
        }

        #endregion Methods 
    }
}
