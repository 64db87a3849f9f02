/*
 * Exercise UI panels on the simulated engine: the progress popup as one reused instance, the
 * credits scroll list gathering item containers, the debug overlay drawn through a recorded GUI,
 * and the frame-rate label averaging over each interval.
 */
using UnityEngine;
using Xunit;

namespace Generator.Tests
{
	public class PanelsTests
	{
		[Fact]
		public void ProgressPopupIsCreatedOnceAndShowsProgressAndMessage()
		{
			Engine.Reset();
			UIProgress.Create("Loading");
			GameObject popup = GameObject.Find("ui_progress");
			SpriteText message = popup.GetComponentInChildren<SpriteText>();
			Assert.Equal("Loading", message.Text);
			UIProgress.Progress = 0.5f;
			UIProgress.Message = "Trucks";
			Assert.Equal(0.5f, popup.GetComponentInChildren<UIProgressBar>().Value);
			Assert.Equal("Trucks", message.Text);
			// A second Create reuses the existing popup, resets the progress to zero and replaces
			// the message.
			UIProgress.Create("Again");
			Assert.Single(Object.FindObjectsOfType(typeof(UIProgress)));
			Assert.Equal(0f, UIProgress.Progress);
			Assert.Equal("Again", message.Text);
		}

		[Fact]
		public void CreditsListHoldsTheItemsUnderIt()
		{
			Engine.Reset();
			UICredits credits = UiScene.Sleeping<UICredits>("ui_credits");
			UIScrollList list = UiScene.Add<UIScrollList>("list", credits);
			UiScene.Set(credits, "list", list);
			UIListItemContainer first = UiScene.Add<UIListItemContainer>("code", list);
			UIListItemContainer second = UiScene.Add<UIListItemContainer>("art", first);
			// This container sits outside the list and is inactive, so the list must not count it.
			UiScene.Add<UIListItemContainer>("hidden", credits).gameObject.SetActive(false);
			credits.gameObject.SetActive(true);
			Assert.Equal(2, list.Count);
			Assert.Same(first, list.GetItem(0));
			Assert.Same(second, list.GetItem(1));
		}

		/// <summary>
		/// Runs one frame and returns what the GUI drew in it as space-separated text, clearing the
		/// record so that each call sees only its own frame.
		/// </summary>
		static string Drawn()
		{
			Engine.Frame();
			string drawn = string.Join(" ", GUI.Drawn);
			GUI.Drawn.Clear();
			return drawn;
		}

		[Fact]
		public void DebugOverlayThrottlesEachKeyShowsNewestFirstAndTogglesWithItsButton()
		{
			Engine.Reset();
			Engine.DeltaTime = 0.25f;
			new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
			UIDebug debug = UIDebug.Instance;
			Assert.Equal("", Drawn());
			debug.DoLog("fps", "60");
			debug.DoLog("speed", "10");
			debug.DoLog("fps", "59");
			// The second fps value arrives within the same quarter-second frame and is dropped,
			// and the overlay stays collapsed until its Show button is clicked.
			Assert.Equal("Show", Drawn());
			GUI.QueueClick("Show");
			// The click is consumed in this frame, so the values appear only from the next one.
			Assert.Equal("Show", Drawn());
			Assert.Equal(" speed 10 fps 60 Hide", Drawn());
			Engine.Run(0.5f);
			debug.DoLog("fps", "58");
			// Draws from the half-second run are discarded so that the next capture holds a single
			// frame.
			GUI.Drawn.Clear();
			Assert.Equal(" fps 58 speed 10 Hide", Drawn());
			GUI.QueueClick("Hide");
			Drawn();
			Assert.Equal("Show", Drawn());
			// With show on but no values left, the overlay draws only Show and turns show back
			// off.
			debug.show = true;
			debug.debugValues.Clear();
			Assert.Equal("Show", Drawn());
			Assert.False(debug.show);
		}

		[Theory]
		[InlineData(0.03125f, "32.00", 2)]
		[InlineData(0.0625f, "16.00", 1)]
		[InlineData(0.125f, "8.00", 0)]
		public void FpsCounterAveragesEachIntervalAndColoursIt(float frameTime, string fps, int colour)
		{
			Engine.Reset();
			UVTimerText text = new GameObject("fps").AddComponent<UVTimerText>();
			text.gameObject.AddComponent<HUDFPS>();
			Engine.DeltaTime = 0.25f;
			Engine.Frame();
			Engine.DeltaTime = 0.125f;
			// The first interval has frames of 0.25, 0.125 and 0.125 seconds, filling 0.5 seconds.
			// Their per-frame rates of 4, 8 and 8 average to 6.67, not the 3 frames / 0.5 s = 6 of
			// a plain count.
			Engine.Frames(2);
			Assert.Equal("6.67", text.Text);
			Engine.DeltaTime = frameTime;
			Engine.Run(0.5f);
			Assert.Equal(fps, text.Text);
			// Indices 0, 1 and 2 pick red, yellow and green, so 8, 16 and 32 fps are coloured red,
			// yellow and green.
			Assert.Equal(new[] { Color.red, Color.yellow, Color.green }[colour], text.renderer.material.color);
		}
	}
}
