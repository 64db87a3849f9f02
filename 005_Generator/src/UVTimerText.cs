using UnityEngine;

/// <summary>
/// Text of the timers and HUD figures, drawn by the renderer beside it (EZ GUI's SpriteText shape).
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class UVTimerText : MonoBehaviour
{
    private string text = string.Empty;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public void Hide(bool hide)
    {
        renderer.enabled = !hide;
    }
}
