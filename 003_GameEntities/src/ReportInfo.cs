/*
 * Holds two kinds of report entry built on Info: ReportScore pairs a key with a long value and a
 * lower flag, and ReportAchievement carries only a key. Each class reads and writes its own fields
 * by reflection.
 */
using System.Reflection;

namespace GameEntities
{
    public class ReportScore : Info
    {
        public string key;
        public long value;
        public bool lower;

        public ReportScore() {
        }

        /// <summary>
        /// Sets all three fields; the parameterless constructor leaves key null, value 0 and lower
        /// false.
        /// </summary>
        public ReportScore(string key, long value, bool lower){
            this.key = key;
            this.value = value;
            this.lower = lower;
        }

        public new object GetValue(FieldInfo field)
        {
            return field.GetValue(this);
        }

        public new void SetValue(FieldInfo field, object value)
        {
            field.SetValue(this, value);
        }
    }

    public class ReportAchievement : Info
    {
        public string key;

        public ReportAchievement() { }
        
        public ReportAchievement(string key){
            this.key = key;
        }

        public new object GetValue(FieldInfo field)
        {
            return field.GetValue(this);
        }

        public new void SetValue(FieldInfo field, object value)
        {
            field.SetValue(this, value);
        }
    }
}
