using UnityEngine;

/// <summary>
/// Base of the game's screens: shows and hides the whole screen, puts the current language's
/// texts on it once started and again whenever the language changes, and passes the escape key
/// to the screen while it is visible.
/// </summary>
public class Menu : MonoBehaviour
{
    protected bool started;
    private bool visible = true;
    /// <summary>
    /// The language the screen's texts were last put in.
    /// </summary>
    private SystemLanguage language;

    /// <summary>
    /// Shows or hides every renderer of the screen; the objects stay active, so the screen keeps
    /// running and its texts can still be found by path.
    /// </summary>
    public bool Visibility
    {
        get { return visible; }
        set
        {
            visible = value;
            foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
            {
                r.enabled = value;
            }
        }
    }

    /// <summary>
    /// Finds the text of a screen by its path, e.g. "ui_drag/ui_drag_splits/label_best", also while the text is hidden.
    /// </summary>
    public static SpriteText GetText(string path)
    {
        int slash = path.IndexOf('/');
        return GameObject.Find(path.Substring(0, slash)).transform.Find(path.Substring(slash + 1)).GetComponent<SpriteText>();
    }

    public static SpriteText GetText(string path, float time)
    {
        return GetText(path);
    }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        started = true;
        UpdateLanguage();
    }

    public virtual void Update()
    {
        if (started && language != Application.systemLanguage)
        {
            UpdateLanguage();
        }
        if (visible && Input.GetKeyUp("escape"))
        {
            OnEscapeKey();
        }
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void OnUpdateLanguage()
    {
    }

    protected virtual void OnEscapeKey()
    {
    }

    private void UpdateLanguage()
    {
        language = Application.systemLanguage;
        OnUpdateLanguage();
    }
}
