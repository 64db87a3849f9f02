/*
 * Keeps a keyed list of debug strings and draws them as a full-screen scrollable overlay with a
 * Show/Hide toggle button. Callers reach one shared component through Instance, which creates a
 * GameObject holding one if none is in the scene, and then call DoLog. The first DoLog turns
 * drawing on. Each key keeps a single entry, which is replaced at most once per interval seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDebug : MonoBehaviour {

    public bool debug = false;
    public bool show = false;
    /// <summary>
    /// Minimum number of seconds between updates of the same key; a DoLog call inside this window
    /// is dropped, not queued.
    /// </summary>
    public float interval = 1f;
    public List<DebugLog> debugValues = new List<DebugLog>();
    GUIStyle style = new GUIStyle();
    Vector2 scrollPosition = Vector2.zero;

    static UIDebug instance;

    GUILayoutOption[] emptyOptions;

    public void Awake() {
        // This one-pixel texture is the background of the overlay box, and OnGUI tints it black
        // through GUI.color.
        _texture = new Texture2D(1, 1);
        _texture.SetPixel(1, 1, Color.white);
        _texture.Apply();
        style.normal.background = _texture;
    }

    public static UIDebug Instance {
        get {
            if (!instance) {
                instance = (UIDebug)FindObjectOfType(typeof(UIDebug));
                if (!instance) {
                    GameObject go = new GameObject() { name = "UIDebug" };
                    instance = go.AddComponent(typeof(UIDebug)) as UIDebug;
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Linear search that returns the first entry with the key, or null when there is none.
    /// </summary>
    DebugLog FindLog(string key) {
        foreach (DebugLog log in debugValues) {
            if(log.debugKey == key) {
                return log;
            }
        }
        return null;
    }

    void RemoveLog(string key) {
        DebugLog log = FindLog(key);
        if(log.debugKey == key) {
            debugValues.Remove(log);
        }
    }

    public void DoLog(string key, string val) {
        debug = true;
        
        DebugLog log = FindLog(key);

        if (log != null) {
            // Example: with interval 1, an entry logged at 3.0 is replaced by a call at 4.2, but a
            // call at 3.5 is ignored. The replacement goes to the end of the list, so the key that
            // changed most recently is drawn first.
            if(Time.time - log.debugTime > interval) {
                RemoveLog(key);
                debugValues.Add(new DebugLog(key, val, Time.time));
            }
        }
        else {
            debugValues.Add(new DebugLog(key, val, Time.time));
        }
    }

    private Texture2D _texture;

    public void OnGUI() {
        if(debug) {
            if(show) {
                if(debugValues.Count > 0) {
                    GUI.color = Color.black;
                    GUI.Box(new Rect(0, 0, Camera.main.pixelWidth, Camera.main.pixelHeight), string.Empty, style);
                    GUI.color = Color.white;
                    GUILayout.BeginArea(new Rect(5, 5, Camera.main.pixelWidth, Camera.main.pixelHeight));
                    scrollPosition = GUILayout.BeginScrollView(scrollPosition);
                    GUILayout.BeginVertical();
                    GUI.contentColor = Color.red;

                    if(debugValues.Count > 0) {
                        // Iterates backwards so the newest entries appear at the top of the
                        // overlay.
                        for (int i = debugValues.Count - 1; i >= 0; i--) {
                            GUILayout.BeginHorizontal();
                            GUILayout.Label(debugValues[i].debugKey, emptyOptions);
                            GUILayout.Label(debugValues[i].debugValue, emptyOptions);
                            GUILayout.EndHorizontal();
                        }
                    }
                    GUILayout.EndVertical();
                    GUILayout.EndScrollView();
                    GUILayout.EndArea();
                }
                else {
                    // With nothing to show, the overlay closes itself, so the button reads Show
                    // again.
                    show = false;
                }
            }

            if(GUI.Button(new Rect(Camera.main.pixelWidth - 75, Camera.main.pixelHeight - 35, 75, 35), show ? "Hide" : "Show")) {
                show = !show;
            }
        }
    }

    private void DebugWindow(int windowID) {
    
    }
}
