/*
 * Makes the attached SpriteText pulse forever by alternating two alpha tweens, with each tween's
 * completion callback queuing the other. Start queues the first fade toward fromColor, and Update
 * launches whichever tween is queued, then clears its flag.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteText))]
public class FadeInOut : MonoBehaviour
{
    private SpriteText spriteText;

    public Color fromColor = new Color(255, 255, 255, 0.2f);
    public Color toColor = new Color(255, 255, 255, 1.0f);
    public float durationFrom = 0.3f;
    public float durationTo = 0.3f;
    public float delayFrom = 0.3f;
    public float delayTo = 0.1f;

    /// <summary>
    /// Set by the completion callbacks and consumed by Update, so each new tween starts on the
    /// frame after the previous one ends.
    /// </summary>
    bool fadeIn = false;
    bool fadeOut = false;

    void Start()
    {
        spriteText = GetComponent<SpriteText>();
        FadeOut(null);
    }

    /// <summary>
    /// Fades the text in.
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
    
    void Update()
    {
        if (fadeIn)
        {
            FadeTextAlpha.Do(spriteText, EZAnimation.ANIM_MODE.To, toColor, EZAnimation.linear, durationTo, delayTo, null, FadeOut);
            fadeIn = false;
        }

        else if (fadeOut)
        {
            FadeTextAlpha.Do(spriteText, EZAnimation.ANIM_MODE.To, fromColor, EZAnimation.linear, durationFrom, delayFrom, null, FadeIn);
            fadeOut = false;
        }
    }
}
