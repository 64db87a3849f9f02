/*
 * Tests the purchase screens: the buy dialog, the garage part panel, the buy-everything menu and
 * the locked popup. Each test resets the engine and wires the screen's child widgets by hand
 * through UiScene. It then drives the buttons with POINTER_INFO events made by Ptr and checks
 * text, visibility, saved prefs and callbacks. Screens that read their button fields in Awake go
 * through Build, which fills the fields while the object is inactive. Static state such as
 * Billing.Paid and the system language is shared, and the assembly turns test parallelization off.
 */
using UnityEngine;
using Xunit;
using EVT = POINTER_INFO.INPUT_EVENT;

namespace Generator.Tests
{
	public class BuyingTests
	{
		// The screen is built inactive so that its Awake finds the buttons set.
		static T Build<T>(string name, System.Action<T> setup) where T : Component
		{
			T screen = UiScene.Sleeping<T>(name);
			setup(screen);
			// The art renderer is a child of the screen, so the part panel test can check that
			// hiding the screen disables it.
			UiScene.Add<MeshRenderer>("art", screen);
			screen.gameObject.SetActive(true);
			return screen;
		}

		static POINTER_INFO Ptr(EVT evt)
		{
			// Only evt is set; every other POINTER_INFO field keeps its default.
			return new POINTER_INFO { evt = evt };
		}

		// Moves the object off its home, calls Error and checks the shake starts from home and ends there.
		internal static void AssertShakesFromHome(Component c, System.Action error, Vector3 home)
		{
			c.transform.position = home + Vector3.one;
			error();
			Engine.Frame();
			// The moved spot is about 1.73 from home (the length of Vector3.one). A distance above
			// 1e-5 but no more than 0.18 shows the shake has begun and is swinging around home,
			// not around the moved spot.
			Assert.InRange(Vector3.Distance(c.transform.position, home), 1e-5f, 0.18f);
			Engine.Run(0.5f);
			// Vector3 == treats positions as equal when their squared difference is below about
			// 1e-10, so after 0.5 s the object must be back at home, not merely near it.
			Assert.True(c.transform.position == home);
		}

		[Fact]
		public void BuyDialogShowsCostAndNameCallsEveryBuyDelegateAndShakesFromHome()
		{
			Engine.Reset();
			Application.systemLanguage = SystemLanguage.German;
			UIBuy dialog = new GameObject("ui_buy").AddComponent<UIBuy>();
			dialog.cost = UiScene.Add<SpriteText>("cost", dialog);
			dialog.costName = UiScene.Add<SpriteText>("name", dialog);
			dialog.buy = UiScene.Add<UIButton>("buy", dialog);
			dialog.transform.position = new Vector3(1, 2, 3);
			Engine.Frame();
			dialog.Cost = 1500;
			dialog.Name = "BEST";
			Assert.Equal(1500, dialog.Cost);
			// With the language set to German, the expected cost still uses the generic currency
			// sign and comma grouping, while the name property reads back translated.
			Assert.Equal("¤1,500", dialog.cost.Text);
			Assert.Equal("BESTZEIT", dialog.Name);
			int first = 0, second = 0;
			dialog.AddBuyDelegate(() => first++);
			dialog.AddBuyDelegate(() => second++);
			// Each delegate ends at 2, so exactly two of these five events trigger a buy, and
			// every added delegate runs each time.
			foreach (EVT evt in new[] { EVT.TAP, EVT.RELEASE, EVT.PRESS, EVT.MOVE, EVT.RELEASE_OFF })
				dialog.buy.OnInput(Ptr(evt));
			Assert.Equal(new[] { 2, 2 }, new[] { first, second });
			dialog.ClearBuyDelegate();
			dialog.buy.OnInput(Ptr(EVT.TAP));
			Assert.Equal(2, first);
			AssertShakesFromHome(dialog, dialog.Error, new Vector3(1, 2, 3));
		}

		[Theory]
		[InlineData(EVT.TAP, true)]
		[InlineData(EVT.PRESS, false)]
		public void PartPanelBackClearsTheUpgradePartsAndHides(EVT evt, bool closes)
		{
			Engine.Reset();
			UIGarageBuyButton panel = Build<UIGarageBuyButton>("ui_garage_buy", p => p.back = UiScene.Add<UIButton3D>("back", p));
			GameObject part = Objects.CreateImmediate("wheel", "upgrade_part", "Upgrades/wheel", null, Vector3.zero, Quaternion.identity);
			Engine.Frame();
			panel.back.OnInput(Ptr(evt));
			// part == null relies on Unity-style equality, which makes a destroyed object compare
			// equal to null.
			Assert.Equal(closes, part == null);
			Assert.Equal(!closes, panel.Visibility);
			Assert.Equal(!closes, panel.GetComponentInChildren<MeshRenderer>().enabled);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void BuyEverythingShowsTheWaitTellsTheGarageTheStoreAnswerAndHides(bool paid)
		{
			Engine.Reset();
			UiScene.Machine(new GameModeGarage());
			UIPurchaseEverything menu = Build<UIPurchaseEverything>("ui_purchase_everything", m =>
			{
				m.back = UiScene.Add<UIButton3D>("back", m);
				m.inappButton = UiScene.Add<UIButton>("inapp", m);
			});
			menu.back.OnInput(Ptr(EVT.PRESS));
			Assert.True(menu.Visibility);
			menu.back.OnInput(Ptr(EVT.TAP));
			Assert.False(menu.Visibility);
			// The menu is reopened after the tap closed it, so the store purchase below starts
			// from a visible menu.
			menu.Visibility = true;
			// An open popup lets the test read the wait text that the store's answer then takes down.
			UIProgress.Create("Loading");
			SpriteText wait = GameObject.Find("ui_progress/message").GetComponent<SpriteText>();
			Billing.Paid = paid;
			try
			{
				menu.inappButton.OnInput(Ptr(EVT.TAP));
			}
			finally
			{
				Billing.Paid = false;
			}
			Assert.Equal("PLEASE WAIT...", wait.Text);
			// wait.Text stays readable after the popup is destroyed. The second assertion checks
			// that the store's answer took the popup down.
			Assert.True(wait == null && GameObject.Find("ui_progress") == null);
			Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("UNLOCK_EVERYTHING"));
			Assert.False(menu.Visibility);
		}

		[Fact]
		public void LockedPopupShowsItsMessageUntranslated()
		{
			Engine.Reset();
			Application.systemLanguage = SystemLanguage.German;
			UILocked locked = new GameObject("ui_locked").AddComponent<UILocked>();
			locked.message = UiScene.Add<SpriteText>("message", locked);
			locked.Message = "BEST";
			Engine.Frame();
			Assert.Equal("BEST", locked.message.Text);
			Assert.Equal("BEST", locked.Message);
		}
	}
}
