/*
 * Runs the start-light sequence of a drag race for two lanes and shows matching captions. PreStage
 * moves both lanes to the PreStage light after a delay. Each lane then calls Staged, and once both
 * lanes share the Staged light, Update steps them through Ready, Set and Go with fixed pauses.
 * Stage records per-lane timing in stageInfo, reveals the light and notifies the one registered
 * listener. Start must run before Stage, because it builds the sides list that Stage indexes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDragLights : Menu {
    
    public UIDrag dragInstance;
    private Vector3 originalPosition;

    [SerializeField] UIButton[] leftLights;
    [SerializeField] UIButton[] rightLights;
    [SerializeField] SpriteText[]  descriptions;

    /// <summary>
    /// Index 0 holds the left lane and index 1 the right, matching the values of Side.
    /// </summary>
    List<UIButton[]> sides;
    
    /// <summary>
    /// These values index the descriptions array, so that array must be ordered like this enum.
    /// </summary>
    public enum LightDescriptions {
        PreStage, Staged, BhpGained, Ready, Set, Go, Disqualified, None
    }

    /// <summary>
    /// These values index each lane's light array, so leftLights and rightLights must be ordered
    /// like this enum.
    /// </summary>
    public enum Lights {
        PreStage, Staged, Ready, Set, Go, Disqualified, None
    }

    public enum Side {
        Left, Right
    }

    /// <summary>
    /// Per-race timing data; each array is indexed by Side.
    /// </summary>
    public class StageInfo {
        public float startedStaging;
        public float lastStageEntered;
        public Lights[] stage = new Lights[2];
        public float[] stageEntered = new float[2];
        public float[] stageTime = new float[2];
        public int[] earntBhp = new int[2];
        public StageInfo() {
            stage[(int)Side.Left] = Lights.None;
            stage[(int)Side.Right] = Lights.None;
        }
    }

    public StageInfo stageInfo = new StageInfo();

    public delegate void OnLightChanged(Side side, Lights lightStage);
    OnLightChanged onLightChanged;

    public override void OnUpdateLanguage() {
    }

    public void Stage(Side side, Lights lightStage) {
        // Setting the same light again does nothing, so timestamps change and the listener fires
        // only on a real transition.
        if(stageInfo.stage[(int)side] != lightStage) {
            stageInfo.stage[(int)side] = lightStage;
            stageInfo.stageEntered[(int)side] = Time.time;
            // lastStageEntered is shared by both lanes, and Update measures its pauses from it.
            stageInfo.lastStageEntered = Time.time;
            sides[(int)side][(int)lightStage].Hide(false);
            if(onLightChanged != null) {
                onLightChanged(side, lightStage);
            }
        }
    }

    public void AddLightChangedDelegate(OnLightChanged del) {
        // Clearing first makes the new delegate replace any earlier one instead of being added
        // alongside it.
        onLightChanged = null;
        onLightChanged += del;
    }

    /// <summary>
    /// Hides every light and puts both lanes back to None for the next race.
    /// </summary>
    public void Reset() {
        foreach(UIButton light in leftLights) {
            light.Hide(true);
        }
        foreach (UIButton light in rightLights) {
            light.Hide(true);
        }
        // Replacing the object also zeroes every timestamp and every earned bhp value.
        stageInfo = new StageInfo();
    }

    void Start() {
        base.Start();
        // The starting screen position is stored so that Show and Hide can move the panel relative
        // to it.
        originalPosition = GetComponent<EZScreenPlacement>().screenPos;

        sides = new List<UIButton[]>();
        sides.Add(leftLights);
        sides.Add(rightLights);

        foreach(UIButton light in leftLights) {
            light.Hide(true);
        }

        foreach (UIButton light in rightLights) {
            light.Hide(true);
        }
    }

    public void Show(float delay, float duration) {
        EZAnimator.instance.Stop(dragInstance.dragLights.gameObject);
        // Slides the panel by 110 units along x from the stored position; Hide uses -110.
        AnimateScreenPosition.Do(dragInstance.dragLights.gameObject, EZAnimation.ANIM_MODE.By, originalPosition, new Vector3(110, 0, 1), new EZAnimation.Interpolator(EZAnimation.linear), duration, delay, null, null);
    }

    public void Hide(float delay, float duration) {
        EZAnimator.instance.Stop(dragInstance.dragLights.gameObject);
        AnimateScreenPosition.Do(dragInstance.dragLights.gameObject, EZAnimation.ANIM_MODE.By, originalPosition, new Vector3(-110, 0, 1), new EZAnimation.Interpolator(EZAnimation.linear), duration, delay, null, null);
    }

    public void PreStage(float delay) {
        // Invoke looks the method up by name, so the string must match PreStageDelayed exactly.
        Invoke("PreStageDelayed", delay);
    }

    void PreStageDelayed() {
        Stage(Side.Left, Lights.PreStage);
        Stage(Side.Right, Lights.PreStage);
        ShowDescription(LightDescriptions.PreStage);
        stageInfo.startedStaging = Time.time;
    }

    void ShowDescription(LightDescriptions description) {
        descriptions[(int)description].Hide(false);
        // The animations are chained: the punch scale ends in FadeDescription, whose fade ends in
        // HideDescription, which hides the caption.
        PunchScale.Do(descriptions[(int)description].gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1f, 0.1f, null, FadeDescription);
    }

    void FadeDescription(EZAnimation animation) {
        // The punch animation's subject is the GameObject, so GetComponent is needed here; in
        // HideDescription the subject is the SpriteText itself.
        FadeTextAlpha.Do(
            ((GameObject)animation.GetSubject()).GetComponent<SpriteText>(),
            EZAnimation.ANIM_MODE.To,
            new Color(255, 255, 255, 1f),
            new Color(255, 255, 255, 0),
            new EZAnimation.Interpolator(EZAnimation.linear),
            0.6f,
            0.1f,
            null,
            HideDescription
        );
    }

    void HideDescription(EZAnimation animation) {
        FadeTextAlpha.Do(
            (SpriteText)animation.GetSubject(),
            EZAnimation.ANIM_MODE.To,
            new Color(255, 255, 255, 1f),
            new EZAnimation.Interpolator(EZAnimation.linear),
            0f,
            1f,
            null,
            null
        );
        ((SpriteText)animation.GetSubject()).Hide(true);
    }

    public override void Update() {
        base.Update();
        // The lights advance only while both lanes share the same light and neither is
        // disqualified. Each step waits from the last change: 1.5 s from Staged to Ready, then 1 s
        // each to Set and Go. Example: if the later lane stages at 4.0, Ready comes at 5.5, Set at
        // 6.5 and Go at 7.5.
        if(stageInfo.stage[(int)Side.Left] == stageInfo.stage[(int)Side.Right] && stageInfo.stage[(int)Side.Left] != Lights.Disqualified && stageInfo.stage[(int)Side.Right] != Lights.Disqualified) {
            if(stageInfo.stage[(int)Side.Left] == Lights.Staged && Time.time - stageInfo.lastStageEntered >= 1.5f) {
                Stage(Side.Left, Lights.Ready);
                Stage(Side.Right, Lights.Ready);
                ShowDescription(LightDescriptions.Ready);
            }
            else if(stageInfo.stage[(int)Side.Left] == Lights.Ready && Time.time - stageInfo.lastStageEntered >= 1f) {
                Stage(Side.Left, Lights.Set);
                Stage(Side.Right, Lights.Set);
                ShowDescription(LightDescriptions.Set);
            }
            else if(stageInfo.stage[(int)Side.Left] == Lights.Set && Time.time - stageInfo.lastStageEntered >= 1f) {
                Stage(Side.Left, Lights.Go);
                Stage(Side.Right, Lights.Go);
                ShowDescription(LightDescriptions.Go);
            }
        }
    }

    public void Staged(Side side) {
        // Only a lane still at PreStage can stage, so repeated calls are ignored.
        if(stageInfo.stage[(int)side] == Lights.PreStage) {
            Stage(side, Lights.Staged);
            if(side == Side.Right) {
                // The bonus is the staging time in seconds times 1000, rounded; staging 0.85 s
                // after PreStage earns 850. Only the right lane gets the captions and a bonus.
                stageInfo.earntBhp[(int)side] = Mathf.RoundToInt((Time.time - stageInfo.startedStaging) * 1000);
                descriptions[(int)LightDescriptions.Staged].Text = "STAGED IN " + (Time.time - stageInfo.startedStaging) + "s";
                descriptions[(int)LightDescriptions.BhpGained].Text = "+" + stageInfo.earntBhp[(int)side] + " BHP!";
                ShowDescription(LightDescriptions.Staged);
                ShowDescription(LightDescriptions.BhpGained);
            }
        }
    }
}
