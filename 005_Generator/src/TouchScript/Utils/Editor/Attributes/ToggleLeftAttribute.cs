using UnityEngine;

namespace TouchScript.Utils.Editor.Attributes
{
    /// <summary>
    /// Renders a boolean as a toggle box on the left of property (field).
    /// </summary>
    public class ToggleLeftAttribute : PropertyAttribute
	{}
}
