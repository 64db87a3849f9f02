/*
 * Builds test screens from plain game objects and checks Menu behaviour. UiScene adds children and
 * components, builds inactive objects, sets non-public fields and creates the mode machine. The
 * tests cover escape closing the garage part panel, the order of a screen's lifecycle and language
 * calls, and text falling back to its key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds screens in the scene: objects under a parent, components added to an inactive object so
/// their fields can be set before Awake.
/// </summary>
static class UiScene
{
	public static GameObject Child(string name, Component parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static T Add<T>(string name, Component parent) where T : Component
	{
		return Child(name, parent).AddComponent<T>();
	}

	public static T[] Many<T>(string name, Component parent, int count) where T : Component
	{
		return Enumerable.Range(0, count).Select(i => Add<T>(name + i, parent)).ToArray();
	}

	/// <summary>
	/// The object is made inactive before the component is added, so Awake waits until
	/// SetActive(true).
	/// </summary>
	public static T Sleeping<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	public static void Set(object target, string field, object value)
	{
		// GetField returns null for a name that does not exist, so a wrong field name fails here
		// with a NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	public static GameModeMachine Machine(GameMode mode)
	{
		// This preference is set before the machine is created.
		PlayerPrefs.SetInt("PERFORMANCE_CHECKED", 1);
		GameModeMachine machine = new GameObject("machine").AddComponent<GameModeMachine>();
		machine.Mode = mode;
		return machine;
	}

	public static void Escape()
	{
		Input.SetKey("escape", true);
		Engine.Frame();
		Input.SetKey("escape", false);
		Engine.Frame();
	}
}

public class MenuTests
{
	/// <summary>
	/// Records each lifecycle, language and escape call in order for the test to compare.
	/// </summary>
	class Screen : Menu
	{
		public List<string> calls = new List<string>();
		public override void Awake() { base.Awake(); calls.Add("Awake"); }
		public override void Start() { base.Start(); calls.Add("Start " + started); }
		public override void OnDestroy() { calls.Add("OnDestroy"); base.OnDestroy(); }
		public override void OnUpdateLanguage() { calls.Add("Language " + Application.systemLanguage); }
		protected override void OnEscapeKey() { calls.Add("Escape"); }
	}

	[Fact]
	public void EscapeClosesTheGaragePartPanel()
	{
		Engine.Reset();
		UIGarageBuyButton panel = UiScene.Sleeping<UIGarageBuyButton>("ui_garage_buy");
		panel.back = UiScene.Add<UIButton3D>("back", panel);
		MeshRenderer part = UiScene.Add<MeshRenderer>("part", panel);
		panel.gameObject.SetActive(true);
		Engine.Frame();
		Input.SetKey("escape", true);
		Engine.Frame();
		// The panel stays visible while escape is held and closes once it is released, disabling
		// the part's renderer too.
		Assert.True(panel.Visibility);
		Input.SetKey("escape", false);
		Engine.Frame();
		Assert.False(panel.Visibility);
		Assert.False(part.enabled);
	}

	[Fact]
	public void ScreenTakesTheLanguageOnceStartedAndOnEachChangeAndEscapeWhileVisible()
	{
		Engine.Reset();
		Screen screen = new GameObject("ui_test").AddComponent<Screen>();
		Engine.Frames(2);
		Application.systemLanguage = SystemLanguage.German;
		Engine.Frames(2);
		UiScene.Escape();
		screen.Visibility = false;
		UiScene.Escape();
		Object.Destroy(screen.gameObject);
		Engine.Frame();
		// The language is applied before Start, Start already sees started as true, and each
		// change is applied once. The second escape, sent while the screen is hidden, is not
		// recorded.
		Assert.Equal(new[] { "Awake", "Language English", "Start True", "Language German", "Escape", "OnDestroy" }, screen.calls);
	}

	[Theory]
	[InlineData(SystemLanguage.English, "TIME", "TIME")]
	public void LanguageShowsTheKeyItselfWhenTheLanguageHasNoText(SystemLanguage language, string key, string text)
	{
		Engine.Reset();
		Application.systemLanguage = language;
		SpriteText label = new GameObject("label").AddComponent<SpriteText>();
		// "TIME" has no English text, so the key itself is shown.
		Language.Update(label, key);
		Assert.Equal(text, label.Text);
	}
}
