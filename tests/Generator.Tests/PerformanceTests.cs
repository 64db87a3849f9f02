/*
 * Check the performance probe and the quality settings. The probe coroutine spawns two trucks with
 * a level, a light and a following camera, times the frames, then removes everything and restores
 * the player's quality. The camera's frame samples give a median and an average. Each Quality
 * setter stores its choice and drives Unity's quality level and screen size.
 */
using System;
using System.Linq;
using System.Runtime.Loader;
using Generator;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PerformanceTests
{
	/// <summary>
	/// A bare component that hosts the coroutine, since StartCoroutine needs a MonoBehaviour.
	/// </summary>
	class Host : MonoBehaviour
	{
	}

	[Fact]
	public void TestPerformanceTimesTwoTrucksThenClearsUpAndRestoresQuality()
	{
		Engine.Reset();
		Scene.ForgetTrucks();
		// Low settings are set before the probe runs so that the checks at the end show they were
		// restored and not left at the probe's own All.
		Quality.Effects = Quality.EffectsQuality.None;
		Quality.Shadow = Quality.ShadowQuality.DynamicLow;
		new GameObject("Host").AddComponent<Host>().StartCoroutine(PerformanceChecker.TestPerformance());
		Engine.Run(0.5f);
		Assert.Equal(2, Trucks.OrderedTruckList.Count);
		CarController second = Trucks.OrderedTruckList[1];
		// While the probe runs, effects are raised to All.
		Assert.Equal(Quality.EffectsQuality.All, Quality.Effects);
		Assert.Equal(1f, second.inputController.Throttle);
		Assert.False(second.inputController.Blocked);
		Assert.Equal(14, second.TruckChassis.gameObject.layer);
		Assert.Equal(LayerMask.NameToLayer("TruckBody1"), second.TruckBody.gameObject.layer);
		Assert.True(Object.FindObjectOfType(typeof(Level)) != null && Object.FindObjectOfType(typeof(Light)) != null);
		// About two seconds in, the camera sits 7 units from the second truck; over the next half
		// second it moves between 9.5 and 10.3 units.
		Engine.Run(1.5f);
		PerformanceCam cam = (PerformanceCam)Object.FindObjectOfType(typeof(PerformanceCam));
		Assert.Equal(7f, Vector3.Distance(cam.transform.position, second.transform.position), 3);
		Vector3 seen = cam.transform.position;
		Engine.Run(0.5f);
		Assert.InRange(Vector3.Distance(seen, cam.transform.position), 9.5f, 10.3f);
		Engine.Run(0.7f);
		// At 3.2 seconds the probe has finished, and the default frame time of 1/60 second gives
		// 60 fps for both the median and the average.
		Assert.Equal(60f, PerformanceChecker.MedianFPS, 1);
		Assert.Equal(60f, PerformanceChecker.AverageFPS, 1);
		Assert.Empty(Trucks.OrderedTruckList);
		Assert.True(cam == null && Object.FindObjectOfType(typeof(Level)) == null && Object.FindObjectOfType(typeof(Light)) == null);
		Assert.Equal(Quality.EffectsQuality.None, Quality.Effects);
		Assert.Equal(Quality.ShadowQuality.DynamicLow, Quality.Shadow);
		Assert.Equal(1, PlayerPrefs.GetInt("PERFORMANCE_CHECKED"));
	}

	[Fact]
	public void MedianFrameTimeIgnoresASlowFrame()
	{
		Engine.Reset();
		PerformanceCam cam = PerformanceCam.Create(new GameObject("Target").transform);
		cam.Begin();
		Engine.Frames(3);
		Engine.DeltaTime = 0.5f;
		Engine.Frame();
		RollingAverage frames = cam.Finish();
		// The samples are 1/60 three times and 0.5 once. Sorted, both middle values are 1/60, so
		// the median ignores the slow frame, while the mean is (0.05 + 0.5) / 4 = 0.1375.
		Assert.Equal(1f / 60f, frames.MedianValue, 5);
		Assert.Equal((3f / 60f + 0.5f) / 4f, frames.AverageValue, 5);
	}

	[Fact]
	public void EverySetterStoresItsChoiceAndALaterLaunchReadsThemAtFirstUse()
	{
		Engine.Reset();
		Quality.Shadow = Quality.ShadowQuality.Simple;
		Quality.Physics = Quality.PhysicsQuality.Medium;
		Quality.Resolution = Quality.ResolutionQuality.Half;
		Quality.Effects = Quality.EffectsQuality.SkidmarksOnly;
		Quality.Decals = Quality.DecalsQuality.Half;
		// Loading the assembly again into a new collectible load context gives a Quality type with
		// fresh statics, so its properties can return these values only by reading what the
		// setters stored.
		Type later = new AssemblyLoadContext(null, true).LoadFromAssemblyPath(typeof(Quality).Assembly.Location).GetType("Quality");
		Assert.Equal("Simple Medium Half SkidmarksOnly Half", string.Join(" ", new[] { "Shadow", "Physics", "Resolution", "Effects", "Decals" }.Select(n => later.GetProperty(n).GetValue(null))));
	}

	[Fact]
	public void ShadowChoicePicksTheQualityLevel()
	{
		Engine.Reset();
		// DynamicHigh selects quality level 1 and DynamicLow selects level 0.
		Quality.Shadow = Quality.ShadowQuality.DynamicHigh;
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Quality.Shadow = Quality.ShadowQuality.DynamicLow;
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Theory]
	[InlineData(Quality.ResolutionQuality.Half, 960, 540)]
	[InlineData(Quality.ResolutionQuality.TwoThirds, 1344, 756)]
	[InlineData(Quality.ResolutionQuality.Full, 1920, 1080)]
	public void ResolutionScalesTheNativeSize(Quality.ResolutionQuality resolution, int width, int height)
	{
		Engine.Reset();
		Quality.Resolution = resolution;
		// Each size is the native 1920 by 1080 scaled by 0.5, 0.7 or 1, and both Screen and
		// ScreenResolution follow it.
		Assert.Equal(new[] { width, height }, new[] { Screen.width, Screen.height });
		Assert.Equal(width, Quality.ScreenResolution.x, 1);
		Assert.Equal(height, Quality.ScreenResolution.y, 1);
	}

	[Theory]
	[InlineData(5f, Quality.EffectsQuality.None, Quality.PhysicsQuality.Low, Quality.ShadowQuality.Simple, Quality.ResolutionQuality.TwoThirds)]
	[InlineData(20f, Quality.EffectsQuality.SkidmarksOnly, Quality.PhysicsQuality.Low, Quality.ShadowQuality.Simple, Quality.ResolutionQuality.Full)]
	[InlineData(28f, Quality.EffectsQuality.SkidmarksOnly, Quality.PhysicsQuality.Medium, Quality.ShadowQuality.DynamicLow, Quality.ResolutionQuality.Full)]
	[InlineData(35f, Quality.EffectsQuality.All, Quality.PhysicsQuality.High, Quality.ShadowQuality.DynamicLow, Quality.ResolutionQuality.Full)]
	[InlineData(40f, Quality.EffectsQuality.All, Quality.PhysicsQuality.High, Quality.ShadowQuality.DynamicHigh, Quality.ResolutionQuality.Full)]
	public void DefaultsFollowTheFrameRateTier(float frameRate, Quality.EffectsQuality effects, Quality.PhysicsQuality physics, Quality.ShadowQuality shadow, Quality.ResolutionQuality resolution)
	{
		// Every setting starts at its highest so that each case shows what SetDefaults lowers for
		// that frame rate.
		Engine.Reset();
		Quality.Effects = Quality.EffectsQuality.All;
		Quality.Physics = Quality.PhysicsQuality.High;
		Quality.Shadow = Quality.ShadowQuality.DynamicHigh;
		Quality.Resolution = Quality.ResolutionQuality.Full;
		Quality.SetDefaults(frameRate);
		Assert.Equal(effects, Quality.Effects);
		Assert.Equal(physics, Quality.Physics);
		Assert.Equal(shadow, Quality.Shadow);
		Assert.Equal(resolution, Quality.Resolution);
	}
}
