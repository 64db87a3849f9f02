/*
 * Cover assorted helpers: the object serializer and random distributions drawn from a seeded
 * Mersenne Twister. Also the multi-value dictionary builder and grouping, and scene singletons
 * found or created on demand. The rest are layer hiding tied to a button, sprite manager lookups,
 * analytics event names, touch input tags and the input base classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NPack;
using SD.Tools.Algorithmia.GeneralDataStructures;
using TouchScript.InputSources;
using UnityEngine;
using URandom;
using Xunit;

public class UtilitiesTests
{
	/// <summary>
	/// Reads a private instance field by reflection, for state that the tested types do not expose.
	/// </summary>
	static object Field(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	[Fact]
	public void ObjectSerializerRoundTripsArraysAndValuesAndRejectsAnotherType()
	{
		Assert.Equal(new[] { 3, 1, 2 }, ObjectSerializer.Deserialize<int[]>(ObjectSerializer.Serialize(new[] { 3, 1, 2 })));
		Assert.Equal(7.5f, ObjectSerializer.Deserialize<float>(ObjectSerializer.Serialize(7.5f)));
		// A serialized int array cannot be deserialized as a string, and the attempt fails with
		// InvalidCastException.
		Assert.Throws<InvalidCastException>(() => ObjectSerializer.Deserialize<string>(ObjectSerializer.Serialize(new[] { 1 })));
	}

	// Mean and variance of n draws from a seeded generator.
	static double[] Moments(Func<MersenneTwister, float> draw, int n = 20000)
	{
		// A fixed seed keeps the samples, and so the tolerance checks, the same on every run.
		MersenneTwister rand = new MersenneTwister(1234);
		double[] x = new double[n];
		for (int i = 0; i < n; i++) x[i] = draw(rand);
		double mean = x.Average();
		return new[] { mean, x.Select(v => (v - mean) * (v - mean)).Average() };
	}

	[Fact]
	public void ExponentialInvertsItsCdf()
	{
		// The inverse CDF is -ln(1 - x) / rate. For x = 0.5 and rate 2 this gives ln 2 / 2, about
		// 0.347, and at x = 1 it is infinite.
		Assert.Equal(Math.Log(2) / 2, ExponentialDistribution.Normalize(0.5f, 2f), 5);
		Assert.True(float.IsPositiveInfinity(ExponentialDistribution.Normalize(1f, 2f)));
		// The distribution's mean is 1 / rate, which is 0.5 for rate 2.
		Assert.Equal(0.5, Moments(r => ExponentialDistribution.Normalize(r.NextSingle(true), 2f))[0], 1);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(3)]
	[InlineData(8)]
	public void GammaOfOrderIaHasMeanAndVarianceIa(int ia)
	{
		MersenneTwister rand = new MersenneTwister(1);
		if (ia < 1)
		{
			// Orders below one are rejected with ArgumentException.
			Assert.Throws<ArgumentException>(() => GammaDistribution.Normalize(ref rand, ia));
			return;
		}
		double[] m = Moments(r => GammaDistribution.Normalize(ref r, ia));
		// A gamma of integer order ia has mean and variance ia, and the ranges allow 5 and 15
		// percent for sampling noise.
		Assert.InRange(m[0], ia * 0.95, ia * 1.05);
		Assert.InRange(m[1], ia * 0.85, ia * 1.15);
	}

	[Theory]
	[InlineData(0.0, 0.5)]
	[InlineData(1.5, 0.9331927987)]
	[InlineData(-5.0, 0.0000002867)]
	[InlineData(double.NegativeInfinity, 0.0)]
	[InlineData(double.PositiveInfinity, 1.0)]
	[InlineData(double.NaN, double.NaN)]
	public void NormalCdfAndItsInverse(double u, double p)
	{
		Assert.Equal(p, NormalDistribution.StdNormalCDF(u), 9);
		// The inverse is checked to 6 digits near the centre and only to 3 in the far tail, since
		// the p given for -5 carries few significant digits.
		Assert.Equal(u, NormalDistribution.StdNormalINV(p), Math.Abs(u) < 4 ? 6 : 3);
	}

	[Theory]
	[InlineData(0.975, 2f, 0.7271046)]
	public void NormalNormalizeSquashesTheInverseByTemperature(double rn, float temperature, double expected)
	{
		Assert.Equal(expected, NormalDistribution.Normalize(rn, temperature), 5);
	}

	[Theory]
	[InlineData(2f)]
	[InlineData(20f)]
	public void PoissonGivesWholeCountsWithMeanAndVarianceXm(float xm)
	{
		double[] m = Moments(r =>
		{
			float k = PoissonDistribution.Normalize(ref r, xm);
			// Every draw must be a non-negative whole number.
			Assert.True(k >= 0 && k == Mathf.Floor(k));
			return k;
		});
		// A Poisson count has both mean and variance equal to xm.
		Assert.InRange(m[0], xm * 0.97, xm * 1.03);
		Assert.InRange(m[1], xm * 0.9, xm * 1.1);
	}

	[Theory]
	[InlineData(1f, 1f, 0f, 2f, 2.0)]
	public void PowerLawInvertsItsCdf(float x, float t, float min, float max, double expected)
	{
		Assert.Equal(expected, PowerLaw.Normalize(x, t, min, max), 5);
	}

	[Fact]
	public void ToMultiValueDictionaryKeysEachValueBySelector()
	{
		MultiValueDictionary<int, string> byLength = new[] { "a", "bb", "c", "a" }.ToMultiValueDictionary(s => s.Length);
		// The duplicate "a" is stored only once, so the values under a key behave as a set.
		Assert.Equal(new[] { "a", "c" }, byLength.GetValues(1, false).OrderBy(s => s));
		Assert.Equal(new[] { "bb" }, byLength.GetValues(2, false));
		Assert.Empty(new string[0].ToMultiValueDictionary(s => s.Length));
		// A null source returns null before the null selector is checked, while a non-null source
		// with a null selector throws ArgumentNullException naming keySelectorFunc.
		Assert.Null(((string[])null).ToMultiValueDictionary<int, string>(null));
		Assert.Equal("keySelectorFunc", Assert.Throws<ArgumentNullException>(() => new[] { "a" }.ToMultiValueDictionary<int, string>(null)).ParamName);
	}

	[Fact]
	public void GroupingEnumeratesItsLiveSequence()
	{
		List<int> items = new List<int> { 1 };
		IGrouping<string, int> group = new Grouping<string, int>("odd", items);
		items.Add(3);
		Assert.Equal("odd", group.Key);
		// The grouping reads the list it was given, so the 3 added after construction is
		// enumerated too.
		Assert.Equal(new[] { 1, 3 }, group);
		// With no sequence, GetEnumerator returns null instead of an empty enumerator.
		Assert.Null(new Grouping<string, int>("none", null).GetEnumerator());
	}

	[Fact]
	public void LayersAndUICameraOrthoAreFoundOrMade()
	{
		Engine.Reset();
		Layers layers = new GameObject("Scene layers").AddComponent<Layers>();
		UICameraOrtho ortho = new GameObject("Ui camera").AddComponent<UICameraOrtho>();
		Assert.Same(layers, Layers.Instance);
		Assert.Same(ortho, UICameraOrtho.Instance);
		UnityEngine.Object.Destroy(layers.gameObject);
		UnityEngine.Object.Destroy(ortho.gameObject);
		// After the frame the destroyed objects are gone, and each Instance getter then builds a
		// new one.
		Engine.Frame();
		Assert.Equal("Layers", Layers.Instance.name);
		Assert.Equal(0, Layers.Instance.GameCameras.value);
		Assert.Same(UICameraOrtho.Instance, GameObject.Find("UICameraOrtho").GetComponent<UICameraOrtho>());
	}

	[Fact]
	public void HideLayersCopiesTheGameCameraMaskAndTapsToggleIt()
	{
		Engine.Reset();
		// Mask 5 has bits 0 and 2 set, and HideLayers copies these into its hideLayer flags when
		// it is added.
		UiScene.Set(Layers.Instance, "gameCameras", (LayerMask)5);
		GameObject go = new GameObject("Hide");
		UIButton button = go.AddComponent<UIButton>();
		HideLayers hide = go.AddComponent<HideLayers>();
		Assert.Equal(new[] { 0, 2 }, Enumerable.Range(0, 32).Where(i => ((bool[])Field(hide, "hideLayer"))[i]));
		// A release leaves showLayers unchanged; only a tap toggles it, here from false to true.
		button.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.RELEASE });
		Assert.False((bool)Field(hide, "showLayers"));
		button.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
		Assert.True((bool)Field(hide, "showLayers"));
	}

	[Fact]
	public void SpriteManagersLookUpTheFirstMaterialOfAName()
	{
		Engine.Reset();
		Assert.Equal("SpriteManagers", SpriteManagers.Instance.name);
		Engine.Reset();
		GameObject go = new GameObject("Managers");
		SpriteManagers managers = go.AddComponent<SpriteManagers>();
		SpriteManager[] m = { go.AddComponent<SpriteManager>(), go.AddComponent<SpriteManager>(), go.AddComponent<SpriteManager>() };
		managers.spriteManagerMaterials = new[] {
			new SpriteManagerMaterial { materialName = "a", spriteManager = m[0], spriteManagerPrefab = m[1] },
			new SpriteManagerMaterial { materialName = "b", spriteManager = m[1], spriteManagerPrefab = m[2] },
			new SpriteManagerMaterial { materialName = "a", spriteManager = m[2], spriteManagerPrefab = m[2] } };
		Assert.Same(managers, SpriteManagers.Instance);
		// Two entries are named a, and the lookup returns the first of them.
		Assert.Same(m[0], managers.GetSpriteManager("a"));
		Assert.Same(m[2], managers.GetSpriteManagerPrefab("b"));
		Assert.Null(managers.GetSpriteManager("c"));
		// Each lookup logs the entry name and the requested name for every entry it compares until
		// one matches. So a matches at once, b matches at the second entry, and c compares all
		// three and finds none.
		Assert.Equal(new[] { "a : a", "a : b", "b : b", "a : c", "b : c", "a : c" }, Engine.Log);
	}

	[Fact]
	public void EveryFlurryCallReachesTheAnalyticsWithItsNameAndParameters()
	{
		Engine.Reset();
		FlurryAndroid.events.Clear();
		Flurry.Initialize();
		Flurry.Pass("12", "RACE", "900");
		Flurry.Fail("12", "3", "RACE", "800");
		Flurry.CashEarnt("RACE", "12", 500);
		Flurry.Purchase("7", "TRUCK");
		Flurry.IAP("COINS");
		Flurry.IAPFirst();
		Flurry.RateApp();
		Flurry.LAUNCH_FROM_PUSH(3, 500, 7);
		Flurry.EARN_ACHIEVEMENT(4);
		Flurry.UPLOAD_PHOTO(true);
		Flurry.UPLOAD_PHOTO(false);
		Flurry.CRACKED_APP();
		Flurry.ACCESS_LEADERBOARDS();
		Assert.Equal(new[] { "PASS_RACE_12", "FAIL_RACE_12", "CASH_EARNT_RACE_12", "PURCHASE_TRUCK_7", "IAP_COINS", "IAP_FIRST", "RATE_APP",
			"LAUNCH_FROM_PUSH_3_500_7", "EARN_ACHIEVEMENT_4", "UPLOAD_PHOTOFACEBOOK", "UPLOAD_PHOTOTWITTER", "CRACKED_APP", "ACCESS_LEADERBOARDS" },
			FlurryAndroid.events.Select(e => e.Key));
		// Only the pass, fail and cash events carry parameters; all the other events send none.
		Assert.Equal(new[] { "SCORE=900", "POSITION=3,SCORE=800", "AMOUNT=500", "", "", "", "", "", "", "", "", "", "" },
			FlurryAndroid.events.Select(e => e.Value == null ? "" : string.Join(",", e.Value.Select(p => p.Key + "=" + p.Value))));
		Assert.Equal(new[] { "Flurry: Initialize", "Flurry session started: YOUR_FLURRY_API_KEY", "Flurry: Pass - PASS_RACE_12" }, Engine.Log.Take(3));
		// Initialize logs one line and each of the 13 events logs one more, 14 lines in all.
		Assert.Equal(14, Engine.Log.Count(l => l.StartsWith("Flurry: ")));
	}

	[Fact]
	public void Win8TouchInputTagsTouchMouseAndPen()
	{
		Engine.Reset();
		Win8TouchInput input = new GameObject("Touch").AddComponent<Win8TouchInput>();
		Assert.IsAssignableFrom<InputSource>(input);
		Assert.Equal(new[] { "Touch", "Mouse", "Pen" },
			new[] { input.TouchTags, input.MouseTags, input.PenTags }.Select(t => string.Join(",", (List<string>)Field(t, "tagList"))));
	}

	class Raiser : InputNone
	{
		public void Raise(KeyCode key) { RaiseInputEvent(key, InputEvent.Pressed); }
	}

	[Fact]
	public void InputDefaultsAndDelegates()
	{
		InputBase input = new InputBase();
		// A new InputBase is blocked, a base input, not AI and not yet initialised.
		Assert.True(input.Blocked && input.IsBase && !input.IsAI && !input.isInit);
		input.Initialise(null);
		input.Throttle = 2f;
		Assert.True(input.isInit);
		Assert.Equal(2f, input.Throttle);

		Raiser none = new Raiser();
		Assert.True(none.IsBase && none.Throttle == 0 && none.Steering == 0 && none.Handbrake == 0);
		// Raising an event before any delegate has been added must not throw.
		none.Raise(KeyCode.A);
		List<string> heard = new List<string>();
		none.AddInputDelegate((key, evt) => heard.Add("1" + key + evt));
		none.AddInputDelegate((key, evt) => heard.Add("2" + key + evt));
		none.Raise(KeyCode.B);
		// Delegates are called in the order in which they were added.
		Assert.Equal(new[] { "1BPressed", "2BPressed" }, heard);
		// Running the finalizer by reflection detaches the delegates, so the next raise reaches
		// none of them.
		typeof(InputNone).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(none, null);
		none.Raise(KeyCode.C);
		Assert.Equal(2, heard.Count);
	}
}
