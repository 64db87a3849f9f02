/*
 * Pulses a child sprite's color together with this object's scale, repeating until the object is
 * destroyed. Only the sprite fade carries a completion callback, so its timing drives the cycle.
 * The scale tween shares the same duration and delay and simply runs beside it. On destroy, both
 * are stopped and snapped back to the resting state.
 */
using UnityEngine;

public class FadePulse : MonoBehaviour
{
    private SpriteRoot root;
    public Color fromColor = new Color(255, 255, 255, 0.2f);
    public Color toColor = new Color(255, 255, 255, 1.0f);
    public float durationFrom = 0.3f;
    public float durationTo = 0.3f;
    public float delayFrom = 0.3f;
    public float delayTo = 0.1f;

    bool fadeIn = false;
    bool fadeOut = false;

    public float fromScale = 1f;
    public float toScale = 3f;

    void Start()
    {
        root = GetComponentInChildren <SpriteRoot>();
        FadeOut(null);
    }

    /// <summary>
    /// Fades the sprite in.
    /// </summary>
    /// <param name="animation">The animation.</param>
    void FadeIn(EZAnimation animation)
    {
        fadeIn = true;
    }

    void FadeOut(EZAnimation animation)
    {
        fadeOut = true;
    }

    /// <summary>
    /// Stops the running tweens, then uses zero duration and delay to set fromColor and fromScale
    /// immediately, leaving the object at its resting look.
    /// </summary>
    void OnDestroy()
    {
        EZAnimator.instance.Stop(root);
        EZAnimator.instance.Stop(gameObject);
        FadeSprite.Do(root, EZAnimation.ANIM_MODE.To, fromColor, EZAnimation.linear, 0.0f, 0.0f, null, null);
        AnimateScale.Do(gameObject, EZAnimation.ANIM_MODE.To, Vector3.one * fromScale, EZAnimation.linear, 0.0f, 0.0f, null, null);
    }
    
    void Update()
    {
        if (fadeIn)
        {
            // FromTo restarts from fromColor, so the brightening always begins at the dim color.
            FadeSprite.Do(root, EZAnimation.ANIM_MODE.FromTo, fromColor, toColor, EZAnimation.linear, durationTo, delayTo, null, FadeOut);
            AnimateScale.Do(gameObject, EZAnimation.ANIM_MODE.To, Vector3.one * toScale, EZAnimation.linear, durationTo, delayTo, null, null);
            fadeIn = false;
        }

        else if (fadeOut)
        {
            FadeSprite.Do(root, EZAnimation.ANIM_MODE.To, fromColor, EZAnimation.linear, durationFrom, delayFrom, null, FadeIn);
            AnimateScale.Do(gameObject, EZAnimation.ANIM_MODE.To, Vector3.one * fromScale, EZAnimation.linear, durationFrom, delayFrom, null, null);
            fadeOut = false;
        }
    }
}
