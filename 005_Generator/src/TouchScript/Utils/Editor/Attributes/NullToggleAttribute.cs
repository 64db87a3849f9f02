using UnityEngine;

namespace TouchScript.Utils.Editor.Attributes
{
    /// <summary>
    /// Used in conjunction with standart serializable types to allow null values to be specified
    /// </summary>
    public class NullToggleAttribute : PropertyAttribute
    {
        /// <summary>
        /// For each field type, the value the marked field uses to stand for null.
        /// </summary>
        public int NullIntValue;
		public float NullFloatValue;
        public Object NullObjectValue;
    }
}
