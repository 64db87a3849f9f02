/*
 * Drag-race HUD controller that owns the lights, the split panel, the split-time text and the
 * too-early warning. The component registers itself as the static Instance in Awake and clears it
 * in OnDestroy; before that, Instance falls back to searching the scene. Reset returns the child
 * widgets to their idle state. DisplaySplit shows a time and briefly locks further split updates.
 */
using UnityEngine;

public class UIDrag : Menu {
    
    public UIVS versus;
    public UIDragLights dragLights;
    public UIDragSplits dragSplits;
    public UVTimerText split;
    public Menu splitMenu;
    public Menu gadgetMenu;
    public SpriteText tooEarly;

    protected static UIDrag instance;

    public static UIDrag Instance {
        get {
            if (!instance) {
                instance = (UIDrag)FindObjectOfType(typeof(UIDrag));
            }
            return instance;
        }
    }

    public override void OnUpdateLanguage() {
        // Each label is found by its path under this menu and passed to Language.Update together
        // with its default English text.
        Language.Update(
            GetText("ui_drag/ui_drag_splits/label_best"),
            "BEST"
        );
        Language.Update(
            GetText("ui_drag/ui_drag_splits/label_reaction"),
            "REACT"
        );
        Language.Update(
            GetText("ui_drag/ui_drag_splits/label_time"),
            "TIME"
        );
        Language.Update(
            GetText("ui_drag/ui_drag_lights/react_bad"),
            "BAD TIMING!"
        );
        Language.Update(
            GetText("ui_drag/ui_drag_lights/react_good"),
            "GREAT!!"
        );
    }

    public void TooEarly() {
        tooEarly.transform.localScale = Vector3.one;
        // The warning is shown by scaling to one and hidden by scaling to zero; the "TooEarly" tag
        // names this delayed hide.
        Delayed.Add(delegate() { tooEarly.transform.localScale = Vector3.zero; }, 2f, "TooEarly");
    }

    public void DisplaySplit(string split_text) {
        split.Hide(false);
        EZAnimator.instance.Stop(split);
        AnimateScale.Do(split.gameObject, EZAnimation.ANIM_MODE.FromTo, Vector3.zero, Vector3.one, new EZAnimation.Interpolator(EZAnimation.spring), 0.5f, 0f, null, null);
        split.Text = split_text;
        // Split updates stay blocked for 1.5 seconds. The callback is tagged "UIDrag" so that
        // Awake can cancel a pending one.
        dragSplits.allowSplitUpdate = false;
        Delayed.Add(dragSplits.AllowSplitUpdate, 1.5f, "UIDrag");
    }

    public void Reset() {
        dragLights.Reset();
        dragSplits.Reset();
        split.Text = string.Empty;
        tooEarly.transform.localScale = Vector3.zero;
    }

    private void Awake() {
        EZAnimator.instance.Stop(split);
        Delayed.RemoveAll("UIDrag");
        base.Awake();
        instance = this;
        tooEarly.transform.localScale = Vector3.zero;
    }

    public override void OnDestroy() {
        instance = null;
        base.OnDestroy();
    }
}
