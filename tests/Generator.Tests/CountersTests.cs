/*
 * Tests that the number and cash counters step their sprite text toward each new target one frame
 * at a time, call their finish callback, and shake around the position they were placed at.
 * Counter builds a counter at a home position, and Shown advances the engine and collects the text
 * seen after each frame.
 */
using UnityEngine;
using Xunit;

namespace Generator.Tests
{
	public class CountersTests
	{
		/// <summary>
		/// SpriteText is added before the counter so the counter's object already has a text
		/// component when it is added.
		/// </summary>
		static T Counter<T>(Vector3 home) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.transform.position = home;
			go.AddComponent<SpriteText>();
			return go.AddComponent<T>();
		}

		/// <summary>
		/// Each step runs one engine frame and then reads the text, so three frames give three
		/// space-separated values with a trailing space.
		/// </summary>
		static string Shown(Component counter, int frames)
		{
			string shown = "";
			for (int i = 0; i < frames; i++)
			{
				Engine.Frame();
				shown += counter.GetComponent<SpriteText>().Text + " ";
			}
			return shown;
		}

		[Fact]
		public void NumberCountsToEachNewTargetReportsOnlyTheFirstFinishAndShakesFromHome()
		{
			Engine.Reset();
			Engine.DeltaTime = 0.125f;
			UINumber number = Counter<UINumber>(new Vector3(1, 2, 3));
			number.SetNumber(10);
			Engine.Frame();
			int finished = 0;
			number.numberFinished = () => finished++;
			number.Number = 110;
			// A gap of 100 runs at 500 a second: 62.5 a frame here, truncated.
			Assert.Equal("10 72 110 ", Shown(number, 3));
			// The first count reaches 110 on the third frame, so the callback has fired exactly
			// once.
			Assert.Equal(1, finished);
			number.Number = 50;
			Assert.Equal("110 72 50 ", Shown(number, 3));
			// Counting back down to 50 reaches its target but leaves the count at 1, so only the
			// first finish is reported.
			Assert.Equal(1, finished);
			BuyingTests.AssertShakesFromHome(number, number.Error, new Vector3(1, 2, 3));
		}

		[Fact]
		public void CashCountsToEachTargetInOneSecondReportsOnceACountAndShakesFromHome()
		{
			Engine.Reset();
			Engine.DeltaTime = 0.125f;
			UICashCustom cash = Counter<UICashCustom>(new Vector3(1, 2, 3));
			Assert.Equal("$0", cash.GetComponent<SpriteText>().Text);
			int finished = 0;
			cash.cashFinished = () => finished++;
			cash.Cash = 800;
			// At 0.125 s a frame, a one-second count of 800 moves 100 a frame. The first two
			// frames still show $0, and the tenth frame shows $800.
			Assert.Equal("$0 $0 $100 $200 $300 $400 ", Shown(cash, 6));
			Assert.Equal(0, finished);
			Assert.Equal("$500 $600 $700 $800 ", Shown(cash, 4));
			Assert.Equal(1, finished);
			// The callback is cleared once it fires, so it is set again before the next count.
			Assert.Null(cash.cashFinished);
			cash.cashFinished = () => finished++;
			cash.Cash = 0;
			// The downward count also holds its old value for two frames, then steps 100 per frame
			// from $800 to $0.
			Assert.Equal("$800 $800 $700 $600 $500 $400 $300 $200 $100 $0 ", Shown(cash, 10));
			Assert.Equal(2, finished);
			BuyingTests.AssertShakesFromHome(cash, cash.Error, new Vector3(1, 2, 3));
		}

		[Theory]
		[InlineData(1, "$1,500")]
		[InlineData(3, "3x $1,500")]
		public void CashFinishJumpsToTheTargetInItsFormat(int multiplier, string shown)
		{
			Engine.Reset();
			UICashCustom cash = Counter<UICashCustom>(Vector3.zero);
			int finished = 0;
			cash.cashFinished = () => finished++;
			// With a multiplier of 3 the text gains a "3x " prefix. Finish jumps straight to the
			// target and fires the callback once.
			cash.SetCash(1500, multiplier);
			cash.Finish();
			Assert.Equal(shown, cash.GetComponent<SpriteText>().Text);
			Assert.Equal(1, finished);
		}
	}
}
