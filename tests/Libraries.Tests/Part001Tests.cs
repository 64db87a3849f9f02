/*
 * Tests for the Quality settings class, the stored device identifier and the Bladepad controller
 * wrapper, all of which keep static state in PlayerPrefs or singletons. Tests run one at a time
 * under the assembly's CollectionBehavior setting because they share that state. Each test begins
 * with Engine.Reset. Passing the same file path to Reset twice lets a test write prefs, reset, and
 * then read what a later launch would see. Quality tests use this process's class after
 * SetEveryChoice, except the first, which loads a fresh copy and reaches it through reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

public class Part001Tests
{
	// Quality reads PlayerPrefs once, at its first use in the process; a fresh copy of 001 is a later launch.
	static Type LaunchQuality()
	{
		// The collectible context loads its own copy of the assembly, whose static fields start
		// unset. That copy can only be reached by reflection, not through the compile-time Quality
		// type.
		return new AssemblyLoadContext(null, true).LoadFromAssemblyPath(typeof(Quality).Assembly.Location).GetType("Quality");
	}

	// The rest use this process's Quality, with every choice set first, so no test depends on another's.
	static void SetEveryChoice()
	{
		// Every test sets the same five choices first; the resolution test relies on Full being
		// already set.
		Quality.Shadow = Quality.ShadowQuality.DynamicHigh;
		Quality.Physics = Quality.PhysicsQuality.High;
		Quality.Resolution = Quality.ResolutionQuality.Full;
		Quality.Effects = Quality.EffectsQuality.All;
		Quality.Decals = Quality.DecalsQuality.Full;
	}

	static string NewPrefsFile()
	{
		// A unique temporary file per test keeps one test's saved prefs out of another's.
		return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs.json");
	}

	[Fact]
	public void Quality_reads_stored_choices_at_first_use_and_applies_them()
	{
		Engine.Reset();
		PlayerPrefs.SetInt("QUALITY_SHADOW", (int)Quality.ShadowQuality.DynamicHigh);
		PlayerPrefs.SetInt("QUALITY_RESOLUTION", (int)Quality.ResolutionQuality.Half);
		PlayerPrefs.SetInt("QUALITY_EFFECTS", (int)Quality.EffectsQuality.None);
		// The prefs are written before the fresh copy exists, so its first use reads them.
		Type quality = LaunchQuality();
		quality.GetMethod("Init").Invoke(null, null);
		string[] names = { "Shadow", "Physics", "Resolution", "Effects", "Decals" };
		// Physics and Decals were never stored, and are expected at High and Full.
		Assert.Equal("DynamicHigh High Half None Full", string.Join(" ", Array.ConvertAll(names, name => quality.GetProperty(name).GetValue(null))));
		// Level 1 follows from the stored DynamicHigh shadows. Half resolution is 960 by 540, half
		// of the 1920 by 1080 that Full gives.
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(new Vector2(960, 540), quality.GetProperty("ScreenResolution").GetValue(null));
		Assert.Equal(960, Screen.width);
		Assert.Equal(540, Screen.height);
	}

	[Theory]
	[InlineData("QUALITY_SHADOW")]
	[InlineData("QUALITY_PHYSICS")]
	[InlineData("QUALITY_RESOLUTION")]
	[InlineData("QUALITY_EFFECTS")]
	[InlineData("QUALITY_DECALS")]
	public void Quality_setter_saves_its_choice_for_the_next_launch(string key)
	{
		string file = NewPrefsFile();
		Engine.Reset(file);
		// Each row changes one choice away from what SetEveryChoice set, then reloads the prefs
		// from the same file.
		SetEveryChoice();
		switch (key)
		{
			case "QUALITY_SHADOW": Quality.Shadow = Quality.ShadowQuality.DynamicLow; break;
			case "QUALITY_PHYSICS": Quality.Physics = Quality.PhysicsQuality.Medium; break;
			case "QUALITY_RESOLUTION": Quality.Resolution = Quality.ResolutionQuality.TwoThirds; break;
			case "QUALITY_EFFECTS": Quality.Effects = Quality.EffectsQuality.SkidmarksOnly; break;
			case "QUALITY_DECALS": Quality.Decals = Quality.DecalsQuality.Half; break;
		}
		Engine.Reset(file);
		// Each alternative chosen in the switch is expected to be stored as 1, and the -1 default
		// tells a missing key apart from a stored 0.
		Assert.Equal(1, PlayerPrefs.GetInt(key, -1));
	}

	[Theory]
	[InlineData(Quality.ShadowQuality.DynamicHigh, 1)]
	[InlineData(Quality.ShadowQuality.DynamicLow, 0)]
	public void Quality_shadow_physics_and_decals_pick_level_one_only_for_high_shadows(Quality.ShadowQuality shadow, int level)
	{
		Engine.Reset();
		SetEveryChoice();
		Quality.Shadow = shadow;
		Assert.Equal(level, QualitySettings.GetQualityLevel());
		// The level is forced to the other value before each setter, so the check after it shows
		// whether that setter applied the level again. Physics and Decals do; Effects does not,
		// and leaves the forced value in place.
		QualitySettings.SetQualityLevel(1 - level);
		Quality.Physics = Quality.PhysicsQuality.Low;
		Assert.Equal(level, QualitySettings.GetQualityLevel());
		QualitySettings.SetQualityLevel(1 - level);
		Quality.Decals = Quality.DecalsQuality.None;
		Assert.Equal(level, QualitySettings.GetQualityLevel());
		QualitySettings.SetQualityLevel(1 - level);
		Quality.Effects = Quality.EffectsQuality.None;
		Assert.Equal(1 - level, QualitySettings.GetQualityLevel());
	}

	[Theory]
	[InlineData(Quality.ResolutionQuality.TwoThirds, 1344, 756)]
	[InlineData(Quality.ResolutionQuality.Full, 1920, 1080)]
	public void Quality_resolution_scales_the_native_size(Quality.ResolutionQuality resolution, int width, int height)
	{
		Engine.Reset();
		SetEveryChoice();
		// Setting Half first makes the final assignment a change, since SetEveryChoice has already
		// set Full.
		Quality.Resolution = Quality.ResolutionQuality.Half;
		Quality.Resolution = resolution;
		// TwoThirds is expected at 1344 by 756, which is 0.7 of the 1920 by 1080 that Full gives.
		Assert.Equal(width, Screen.width);
		Assert.Equal(height, Screen.height);
		Assert.Equal(width, Mathf.RoundToInt(Quality.ScreenResolution.x));
	}

	[Theory]
	[InlineData(5f, Quality.ShadowQuality.Simple, Quality.PhysicsQuality.Low, Quality.EffectsQuality.None, Quality.ResolutionQuality.TwoThirds)]
	[InlineData(20f, Quality.ShadowQuality.Simple, Quality.PhysicsQuality.Low, Quality.EffectsQuality.SkidmarksOnly, Quality.ResolutionQuality.Full)]
	[InlineData(27f, Quality.ShadowQuality.DynamicLow, Quality.PhysicsQuality.Medium, Quality.EffectsQuality.SkidmarksOnly, Quality.ResolutionQuality.Full)]
	[InlineData(35f, Quality.ShadowQuality.DynamicLow, Quality.PhysicsQuality.High, Quality.EffectsQuality.All, Quality.ResolutionQuality.Full)]
	[InlineData(40f, Quality.ShadowQuality.DynamicHigh, Quality.PhysicsQuality.High, Quality.EffectsQuality.All, Quality.ResolutionQuality.Full)]
	public void Quality_defaults_follow_the_frame_rate_tier(float fps, Quality.ShadowQuality shadow, Quality.PhysicsQuality physics, Quality.EffectsQuality effects, Quality.ResolutionQuality resolution)
	{
		Engine.Reset();
		SetEveryChoice();
		// SetDefaults picks choices by frame rate. 5 gives Simple, Low, None and TwoThirds. 20
		// keeps Simple and Low but allows skidmarks at Full resolution. 27 and 35 use DynamicLow
		// shadows and step physics to Medium, then High. 40 gives DynamicHigh. Decals stay Full in
		// every row.
		Quality.SetDefaults(fps);
		QualitySettingsCollection settings = Quality.CurrentSettings();
		Assert.Equal(shadow, settings.shadowQuality);
		Assert.Equal(physics, settings.physicsQuality);
		Assert.Equal(effects, settings.effectsQuality);
		Assert.Equal(resolution, settings.resolutionQuality);
		Assert.Equal(Quality.DecalsQuality.Full, settings.decalsQuality);
	}

	[Fact]
	public void Device_id_is_made_once_from_language_addresses_times_and_a_random_number()
	{
		string file = NewPrefsFile();
		Engine.Reset(file);
		// Two frames of half a second run before the id is made, and its fifth part depends on
		// that engine time.
		Engine.DeltaTime = 0.5f;
		Engine.Frames(2);
		string id = UnitySystemInfo.deviceUniqueIdentifier;
		string[] parts = id.Split('-');
		// The id has six hyphen-separated parts: language, local address, external address, a hex
		// time, a hex engine-time part and a hex random value.
		Assert.Equal(6, parts.Length);
		Assert.Equal("English", parts[0]);
		Assert.Equal(Network.player.ipAddress, parts[1]);
		Assert.Equal(Network.player.externalIP, parts[2]);
		// The fourth part is hex seconds since the fixed UTC instant built here, allowed 5 seconds
		// either way.
		double seconds = (DateTime.UtcNow - new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		Assert.InRange(Convert.ToInt64(parts[3], 16), (long)seconds - 5, (long)seconds + 5);
		Assert.Equal("F4240", parts[4]);
		Assert.InRange(Convert.ToInt64(parts[5], 16), 0, 999999999);
		// Once made, the id is stored, and later reads return it, including after a reload from
		// the same file.
		Assert.Equal(id, UnitySystemInfo.deviceUniqueIdentifier);
		Engine.Reset(file);
		Assert.Equal(id, UnitySystemInfo.deviceUniqueIdentifier);
		// A reset without the file starts with no stored id, so a new id is made after a single
		// 2400-second frame, and its fifth part differs.
		Engine.Reset();
		Engine.DeltaTime = 2400f;
		Engine.Frame();
		Assert.Equal("8F0D1800", UnitySystemInfo.deviceUniqueIdentifier.Split('-')[4]);
	}

	[Theory]
	[InlineData("ABCDE", false)]
	[InlineData("ABCDEF", true)]
	public void Device_id_of_five_characters_or_fewer_is_replaced(string stored, bool kept)
	{
		Engine.Reset();
		// A stored id of five characters is replaced and one of six is kept; either way the result
		// is written back under "ID".
		PlayerPrefs.SetString("ID", stored);
		string id = UnitySystemInfo.deviceUniqueIdentifier;
		Assert.Equal(kept, id == stored);
		Assert.Equal(id, PlayerPrefs.GetString("ID"));
	}

	[Fact]
	public void Bladepad_off_the_iPhone_is_not_connected_does_nothing_and_keeps_handlers_per_event()
	{
		Engine.Reset();
		Bladepad pad = Bladepad.instance;
		// Off the iPhone the pad stays NotConnected, connect changes nothing, and updateControls
		// leaves the passed state as it was given.
		Assert.Equal(CBPBladepadStatus.NotConnected, pad.status);
		pad.connect(CBPBladepadConnectionMask.Restore | CBPBladepadConnectionMask.PairNew);
		CBPDeviceControlState state = new CBPDeviceControlState { buttonA = true, leftJoystickX = 0.5 };
		pad.updateControls(ref state);
		Assert.True(state.buttonA);
		Assert.Equal(0.5, state.leftJoystickX);

		int controls = 0, status = 0;
		CBPBladepadEventHandler onControls = () => controls++;
		CBPBladepadEventHandler onStatus = () => status++;
		pad.ControlsStateChanged += onControls;
		// Adding the same handler twice makes it run twice per event, and one removal takes away
		// one copy, as with C# multicast delegates.
		pad.ControlsStateChanged += onControls;
		pad.StatusChanged += onStatus;
		Raise("ControlsStateChanged");
		Assert.Equal(2, controls);
		Assert.Equal(0, status);
		pad.ControlsStateChanged -= onControls;
		Raise("ControlsStateChanged");
		Raise("StatusChanged");
		Assert.Equal(3, controls);
		Assert.Equal(1, status);
		CBPBladepadEventHandler once = null;
		// once removes itself while the event is being raised, yet onStatus, added after it, still
		// runs on that raise. The first raise gives 1 + 10 + 1 = 12; the second runs only
		// onStatus, giving 13.
		once = () => { status += 10; pad.StatusChanged -= once; };
		pad.StatusChanged -= onStatus;
		pad.StatusChanged += once;
		pad.StatusChanged += onStatus;
		Raise("StatusChanged");
		Raise("StatusChanged");
		Assert.Equal(13, status);
		// Removes the handlers still attached, leaving the pad's events as this test found them.
		pad.ControlsStateChanged -= onControls;
		pad.StatusChanged -= onStatus;
	}

	// The native plugin's callback, as the device would call it.
	static void Raise(string bladepadEvent)
	{
		// Reflection reaches the non-public nested event enum and the non-public static
		// EventRaised, parsing the event name into that enum.
		Type eventType = typeof(Bladepad).GetNestedType("CBPBladepadEvent", BindingFlags.NonPublic);
		typeof(Bladepad).GetMethod("EventRaised", BindingFlags.NonPublic | BindingFlags.Static)
			.Invoke(null, new object[] { Enum.Parse(eventType, bladepadEvent) });
	}
}
