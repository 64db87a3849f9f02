/*
 * Holds the game's quality choices as static state, loaded from PlayerPrefs on first use with high
 * defaults as fallback. Setting a property saves it to PlayerPrefs at once. Shadow, physics and
 * decals then reapply the Unity quality level, while resolution resizes the screen. SetDefaults
 * picks lower values from a measured frame rate, and Init reapplies the stored resolution and
 * quality level at scene start.
 */
using System;
using UnityEngine;

public static class Quality
{
    //Enum for shadow types
    public enum ShadowQuality
    {
        Simple,
        DynamicLow,
        DynamicHigh
    }

    //Enum for physics options
    public enum PhysicsQuality
    {
        Low,
        Medium,
        High
    }
    //Enum for resolution options
    public enum ResolutionQuality
    {
        Half,
        TwoThirds,
        Full
    }

    //Enum for the effects to be shown
    public enum EffectsQuality
    {
        None,
        SkidmarksOnly,
        All
    }

    //Enum for the decals to be shown
    public enum DecalsQuality
    {
        None,
        Half,
        Full
    }

    /// <summary>
    /// Fallback values used when a PlayerPrefs key is absent; SetDefaults overwrites them.
    /// </summary>
    static Quality.ShadowQuality defaultShadow;
    static Quality.PhysicsQuality defaultPhysics;
    static Quality.DecalsQuality defaultDecals;
    static Quality.ResolutionQuality defaultResolution;
    static Quality.EffectsQuality defaultEffects;

    //Quality settings
    static Quality.ShadowQuality shadow;
    static Quality.PhysicsQuality physics;
    static Quality.ResolutionQuality resolution;
    static Quality.EffectsQuality effects;
    static Quality.DecalsQuality decals;

    /// <summary>
    /// Captured once in the static constructor, so every resolution change scales from the same
    /// starting size rather than from the last scaled one.
    /// </summary>
    static int nativeWidth;
    static int nativeHeight;
    /// <summary>
    /// Screen scale factor; it stays 0 until SetResolution runs, so ScreenResolution reads (0, 0)
    /// before Init or a Resolution change.
    /// </summary>
    static float multiplier;

    static Quality()
    {
        defaultShadow = Quality.ShadowQuality.DynamicHigh;
        defaultPhysics = Quality.PhysicsQuality.High;
        defaultDecals = Quality.DecalsQuality.Full;
        defaultResolution = Quality.ResolutionQuality.Full;
        defaultEffects = Quality.EffectsQuality.All;

        nativeWidth = Screen.currentResolution.width;
        nativeHeight = Screen.currentResolution.height;

        // Each setting falls back to its default when its key has never been saved.
        shadow = (Quality.ShadowQuality)PlayerPrefs.GetInt("QUALITY_SHADOW", (int)defaultShadow);
        physics = (Quality.PhysicsQuality)PlayerPrefs.GetInt("QUALITY_PHYSICS", (int)defaultPhysics);
        resolution = (Quality.ResolutionQuality)PlayerPrefs.GetInt("QUALITY_RESOLUTION", (int)defaultResolution);
        effects = (Quality.EffectsQuality)PlayerPrefs.GetInt("QUALITY_EFFECTS", (int)defaultEffects);
        decals = (Quality.DecalsQuality)PlayerPrefs.GetInt("QUALITY_DECALS", (int)defaultDecals);
    }

    /// <summary>
    /// Frame-rate tiers: below 10 sets TwoThirds resolution, no effects, Low physics and Simple
    /// shadows; 10 to under 25 sets SkidmarksOnly, Low, Simple; 25 to under 30 sets SkidmarksOnly,
    /// Medium, DynamicLow; 30 to under 40 sets only DynamicLow shadows; 40 and above changes
    /// nothing. For example, 27 gives SkidmarksOnly effects, Medium physics and DynamicLow shadows.
    /// Decals are never touched, and each assignment goes through a property, so it is saved and
    /// applied at once.
    /// </summary>
    public static void SetDefaults(float frameRate)
    {
        Debug.Log("Setting default for frameRate: " + PerformanceChecker.MedianFPS);
        if (frameRate < 10)
        {
            defaultResolution = Quality.ResolutionQuality.TwoThirds;
            Resolution = defaultResolution;

            defaultEffects = Quality.EffectsQuality.None;
            Effects = defaultEffects;

            defaultPhysics = Quality.PhysicsQuality.Low;
            Physics = defaultPhysics;

            defaultShadow = Quality.ShadowQuality.Simple;
            Shadow = defaultShadow;
        }
        else
        {
            if (frameRate < 25)
            {
                defaultEffects = Quality.EffectsQuality.SkidmarksOnly;
                Effects = defaultEffects;

                defaultPhysics = Quality.PhysicsQuality.Low;
                Physics = defaultPhysics;

                defaultShadow = Quality.ShadowQuality.Simple;
                Shadow = defaultShadow;
            }
            else
            {
                if (frameRate < 30)
                {
                    defaultEffects = Quality.EffectsQuality.SkidmarksOnly;
                    Effects = defaultEffects;

                    defaultPhysics = Quality.PhysicsQuality.Medium;
                    Physics = defaultPhysics;

                    defaultShadow = Quality.ShadowQuality.DynamicLow;
                    Shadow = defaultShadow;
                }
                else
                {
                    if (frameRate < 40)
                    {
                        defaultShadow = Quality.ShadowQuality.DynamicLow;
                        Shadow = defaultShadow;
                    }
                }
            }
        }
        // systemMemorySize is in megabytes; these checks change only defaultShadow, not the
        // current Shadow, and at 512 or less the second check overrides the first with Simple.
        if (SystemInfo.systemMemorySize <= 1024)
        {
            defaultShadow = Quality.ShadowQuality.DynamicLow;
        }
        if (SystemInfo.systemMemorySize <= 512)
        {
            defaultShadow = Quality.ShadowQuality.Simple;
        }
    }

    /// <summary>
    /// Native size times multiplier; for example, 1920x1080 at Half gives 960x540.
    /// </summary>
    public static Vector2 ScreenResolution
    {
        get
        {
            return new Vector2(nativeWidth * multiplier, nativeHeight * multiplier);
        }
    }
    public static Quality.ShadowQuality Shadow
    {
        get
        {
            return shadow;
        }
        set
        {
            shadow = value;
            // Every setter saves immediately, and assigning the same value again still writes it
            // and reapplies it.
            PlayerPrefs.SetInt("QUALITY_SHADOW", (int)value);
            PlayerPrefs.Save();
            SetQuality();
        }
    }

    public static Quality.PhysicsQuality Physics
    {
        get
        {
            return physics;
        }
        set
        {
            physics = value;

            PlayerPrefs.SetInt("QUALITY_PHYSICS", (int)value);
            PlayerPrefs.Save();
            SetQuality();
        }
    }

    public static Quality.ResolutionQuality Resolution
    {
        get
        {
            return resolution;
        }
        set
        {
            resolution = value;
            PlayerPrefs.SetInt("QUALITY_RESOLUTION", (int)value);
            PlayerPrefs.Save();
            SetResolution();
        }
    }

    public static Quality.EffectsQuality Effects
    {
        get
        {
            return effects;
        }
        // Effects is only stored; no engine setting is applied from this setter.
        set
        {
            effects = value;
            PlayerPrefs.SetInt("QUALITY_EFFECTS", (int)value);
            PlayerPrefs.Save();
        }
    }

    public static Quality.DecalsQuality Decals
    {
        get
        {
            return decals;
        }
        set
        {
            decals = value;
            PlayerPrefs.SetInt("QUALITY_DECALS", (int)value);
            PlayerPrefs.Save();
            SetQuality();
        }
    }

    /// <summary>
    /// Applies whatever is stored in the PlayerPrefs;
    /// this is useful when the components in the scene need to adjust
    /// themselves to the current quality settings.  This should be called
    /// only once per scene on start
    /// </summary>
    public static void Init()
    {
        // Applies resolution first and then the quality level, both from the cached static values
        // rather than from PlayerPrefs.
        SetResolution();
        SetQuality();
    }

    private static void SetQuality()
    {
        // Level 1 is chosen only for DynamicHigh shadows; any other value selects level 0.
        // The inner checks avoid calling SetQualityLevel when already at the target level.
        if (Shadow == ShadowQuality.DynamicHigh)
        {
            if (QualitySettings.GetQualityLevel() != 1)
            {
                QualitySettings.SetQualityLevel(1);
            }
        }
        else
        {
            if(QualitySettings.GetQualityLevel() != 0)
            {
                QualitySettings.SetQualityLevel(0);
            }
        }
    }

    private static void SetResolution()
    {
        // TwoThirds uses 0.7, so 1920x1080 becomes 1344x756; the sizes are rounded to integers and
        // the screen is set to fullscreen.
        multiplier = 1f;
        if(Resolution == ResolutionQuality.Half)
        {
            multiplier = 0.5f;
        }
        if(Resolution == ResolutionQuality.TwoThirds)
        {
            multiplier = 0.7f;
        }
        Screen.SetResolution(Mathf.RoundToInt(nativeWidth * multiplier), Mathf.RoundToInt(nativeHeight * multiplier), true);
    }
}
