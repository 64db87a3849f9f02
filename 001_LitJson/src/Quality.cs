/*
 * Keeps five graphics and simulation quality choices in static fields. They are loaded once from
 * PlayerPrefs when the class is first used, falling back to the default fields. Each property
 * setter stores its value, saves PlayerPrefs at once and reapplies engine state: shadow, physics
 * and decals go through SetQuality, resolution goes through SetResolution, and effects are only
 * saved. Init applies both at startup, and SetDefaults picks tiers from a measured frame rate.
 */
using UnityEngine;

/// <summary>
/// Snapshot of all five current settings, built by CurrentSettings.
/// </summary>
public struct QualitySettingsCollection
{
	public Quality.ShadowQuality shadowQuality;
	public Quality.PhysicsQuality physicsQuality;
	public Quality.DecalsQuality decalsQuality;
	public Quality.ResolutionQuality resolutionQuality;
	public Quality.EffectsQuality effectsQuality;

	public QualitySettingsCollection (
		Quality.ShadowQuality shadows,
		Quality.PhysicsQuality physics,
		Quality.DecalsQuality decals,
		Quality.ResolutionQuality resolution,
		Quality.EffectsQuality effects
		)
	{
		this.shadowQuality = shadows;
		this.physicsQuality = physics;
		this.decalsQuality = decals;
		this.resolutionQuality = resolution;
		this.effectsQuality = effects;
	}
}

public static class Quality
{
	public enum ResolutionQuality
	{
		Half,
		TwoThirds,
		Full
	}

	public enum ShadowQuality
	{
		Simple,
		DynamicLow,
		DynamicHigh
	}

	public enum PhysicsQuality
	{
		Low,
		Medium,
		High
	}

	public enum EffectsQuality
	{
		None,
		SkidmarksOnly,
		All
	}

	public enum DecalsQuality
	{
		None,
		Half,
		Full
	}

	static Quality.ShadowQuality defaultShadow = Quality.ShadowQuality.DynamicHigh;
	static Quality.PhysicsQuality defaultPhysics = Quality.PhysicsQuality.High;
	static Quality.DecalsQuality defaultDecals = Quality.DecalsQuality.Full;
	static Quality.ResolutionQuality defaultResolution = Quality.ResolutionQuality.Full;
	static Quality.EffectsQuality defaultEffects = Quality.EffectsQuality.All;

	static Quality.ShadowQuality shadow;
	static Quality.PhysicsQuality physics;
	static Quality.ResolutionQuality resolution;
	static Quality.EffectsQuality effects;
	static Quality.DecalsQuality decals;

	/// <summary>
	/// Display resolution captured only in the static constructor, so later scaling always starts
	/// from the full size rather than an already reduced one.
	/// </summary>
	static int nativeWidth, nativeHeight;

	/// <summary>
	/// Scale factor applied to the native size. It stays zero until SetResolution runs, so
	/// ScreenResolution needs Init or a Resolution assignment first.
	/// </summary>
	static float multiplier;

	static Quality()
	{
		nativeWidth = Screen.currentResolution.width;
		nativeHeight = Screen.currentResolution.height;

		// Stored integers are cast straight back to the enums, and keys missing from PlayerPrefs
		// take the default fields.
		shadow = (Quality.ShadowQuality)PlayerPrefs.GetInt("QUALITY_SHADOW", (int)defaultShadow);
		physics = (Quality.PhysicsQuality)PlayerPrefs.GetInt("QUALITY_PHYSICS", (int)defaultPhysics);
		resolution = (Quality.ResolutionQuality)PlayerPrefs.GetInt("QUALITY_RESOLUTION", (int)defaultResolution);
		effects = (Quality.EffectsQuality)PlayerPrefs.GetInt("QUALITY_EFFECTS", (int)defaultEffects);
		decals = (Quality.DecalsQuality)PlayerPrefs.GetInt("QUALITY_DECALS", (int)defaultDecals);
	}

	public static QualitySettingsCollection CurrentSettings ()
	{
		return new QualitySettingsCollection (
			shadow,
			physics,
			decals,
			resolution,
			effects
		);
	}

	/// <summary>
	/// Lower frame rates reach more cut-down tiers. For example, 20 takes the second branch, giving
	/// skidmark-only effects, low physics and simple shadows while resolution is left unchanged,
	/// and 40 or more changes nothing. Each live assignment here also saves and reapplies its
	/// setting.
	/// </summary>
	public static void SetDefaults (float frameRate)
	{
		if (frameRate < 10f)
		{
			defaultResolution = ResolutionQuality.TwoThirds;
			Resolution = ResolutionQuality.TwoThirds;

			defaultEffects = EffectsQuality.None;
			Effects = EffectsQuality.None;

			defaultPhysics = PhysicsQuality.Low;
			Physics = PhysicsQuality.Low;

			defaultShadow = ShadowQuality.Simple;
			Shadow = ShadowQuality.Simple;

		}
		else if (frameRate < 25f)
		{
			defaultEffects = EffectsQuality.SkidmarksOnly;
			Effects = EffectsQuality.SkidmarksOnly;

			defaultPhysics = PhysicsQuality.Low;
			Physics = PhysicsQuality.Low;

			defaultShadow = ShadowQuality.Simple;
			Shadow = ShadowQuality.Simple;

		}
		else if (frameRate < 30f)
		{
			defaultEffects = EffectsQuality.SkidmarksOnly;
			Effects = EffectsQuality.SkidmarksOnly;

			defaultPhysics = PhysicsQuality.Medium;
			Physics = PhysicsQuality.Medium;

			defaultShadow = ShadowQuality.DynamicLow;
			Shadow = ShadowQuality.DynamicLow;

		}
		else if (frameRate < 40f)
		{
			defaultShadow = ShadowQuality.DynamicLow;
			Shadow = ShadowQuality.DynamicLow;
		}


		// Both memory checks can match: with 512 MB the second runs last, so the default shadow
		// ends as Simple. These checks change only the default field, not the current Shadow.
		if (SystemInfo.systemMemorySize <= 1024)
		{
			defaultShadow = ShadowQuality.DynamicLow;
		}
		if (SystemInfo.systemMemorySize <= 512)
		{
			defaultShadow = ShadowQuality.Simple;
		}

	}

	/// <summary>
	/// Target size from the current multiplier, unrounded, unlike the whole-pixel size passed to
	/// Screen.SetResolution.
	/// </summary>
	public static Vector2 ScreenResolution
	{
		get
		{
			return new Vector2 (nativeWidth * multiplier, nativeHeight * multiplier);
		}
	}

	public static ShadowQuality Shadow
	{
		get
		{
			return shadow;
		}
		set
		{
			// Assigning an unchanged value still writes and saves PlayerPrefs and reapplies the
			// quality level.
			shadow = value;
			PlayerPrefs.SetInt ("QUALITY_SHADOW", (int)value);
			PlayerPrefs.Save ();

			SetQuality ();
		}
	}

	public static PhysicsQuality Physics
	{
		get
		{
			return physics;
		}
		set
		{
			physics = value;
			PlayerPrefs.SetInt ("QUALITY_PHYSICS", (int)value);
			PlayerPrefs.Save ();

			SetQuality ();
		}
	}

	public static ResolutionQuality Resolution
	{
		get
		{
			return resolution;
		}
		set
		{
			resolution = value;
			PlayerPrefs.SetInt ("QUALITY_RESOLUTION", (int)value);
			PlayerPrefs.Save ();

			SetResolution ();
		}
	}

	public static EffectsQuality Effects
	{
		get
		{
			return effects;
		}
		set
		{
			effects = value;
			PlayerPrefs.SetInt ("QUALITY_EFFECTS", (int)value);
			PlayerPrefs.Save ();
		}
	}

	public static DecalsQuality Decals
	{
		get
		{
			return decals;
		}
		set
		{
			decals = value;
			PlayerPrefs.SetInt ("QUALITY_DECALS", (int)value);
			PlayerPrefs.Save ();

			SetQuality ();
		}
	}

	/// <summary>
	/// Applies resolution first, then the quality level, from the loaded values; this also sets
	/// multiplier for ScreenResolution.
	/// </summary>
	public static void Init ()
	{
		SetResolution ();
		SetQuality ();
	}

	/// <summary>
	/// Only the shadow choice decides the level: DynamicHigh selects quality level 1, and anything
	/// else selects level 0. The current level is checked first so an unchanged level is not set
	/// again.
	/// </summary>
	static void SetQuality ()
	{
		if (Shadow == ShadowQuality.DynamicHigh)
		{
			if (QualitySettings.GetQualityLevel () != 1)
			{
				QualitySettings.SetQualityLevel (1);
			}
		}
		else
		{
			if (QualitySettings.GetQualityLevel () != 0)
			{
				QualitySettings.SetQualityLevel (0);
			}
		}
	}

	/// <summary>
	/// Half scales by 0.5, TwoThirds by 0.7 and Full by 1. For example, a 1920x1080 display becomes
	/// 1344x756 at TwoThirds, rounded to whole pixels, in full-screen mode.
	/// </summary>
	static void SetResolution ()
	{
		multiplier = 1;

		if (Resolution == ResolutionQuality.Half)
		{
			multiplier = 0.5f;
		}

		if (Resolution == ResolutionQuality.TwoThirds)
		{
			multiplier = 0.7f;
		}

		Screen.SetResolution (
			Mathf.RoundToInt (nativeWidth * multiplier),
			Mathf.RoundToInt (nativeHeight * multiplier),
			true);
	}
}
