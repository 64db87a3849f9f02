/*
 * Checks the end-of-drag screens: the finish screen's prize appearing whether it is added before
 * or after the screen starts, and the qualify screen's labels following the system language. On
 * the qualify screen the click prompt is inactive while the tap prompt stays active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndScreensTests
{
	[Theory]
	[InlineData(true, 12500, "$12,500")]
	[InlineData(false, 12500, "$12,500")]
	[InlineData(true, 0, "$0")]
	public void FinishScreenShowsThePrizeBeforeOrAfterStart(bool beforeStart, int cash, string text)
	{
		Engine.Reset();
		UIEndDragFinish finish = UiScene.Sleeping<UIEndDragFinish>("ui_end_drag_finish");
		finish.newCash = UiScene.Add<SpriteText>("cash", finish);
		finish.newCashName = UiScene.Add<SpriteText>("name", finish);
		finish.gameObject.SetActive(true);
		if (!beforeStart)
		{
			Engine.Frame();
			// Once started and without a prize, both texts are hidden.
			Assert.True(finish.newCash.IsHidden() && finish.newCashName.IsHidden());
		}
		finish.Add(cash, "NITRO");
		// The prize text starts at zero scale. After one second it is shown with a thousands
		// separator, $12,500 for 12500, and the name is at full scale.
		Assert.Equal(Vector3.zero, finish.newCash.transform.localScale);
		Engine.Run(1);
		Assert.Equal((text, "NITRO", false, false), (finish.newCash.Text, finish.newCashName.Text, finish.newCash.IsHidden(), finish.newCashName.IsHidden()));
		Assert.Equal(Vector3.one, finish.newCashName.transform.localScale);
	}

	[Fact]
	public void QualifyScreenLabelsFollowTheLanguageAndTheClickPromptIsHidden()
	{
		Engine.Reset();
		Application.systemLanguage = SystemLanguage.French;
		UIEndDragQualify qualify = new GameObject("ui_end_drag_qualify").AddComponent<UIEndDragQualify>();
		SpriteText[] labels = new[] { "qualified", "didnotqualify", "tap", "click" }.Select(n => UiScene.Add<SpriteText>(n, qualify)).ToArray();
		Engine.Frame();
		Assert.Equal(new[] { "QUALIFIÉ !", "NON QUALIFIÉ !", "TOUCHER POUR CONTINUER", "CLIQUER POUR CONTINUER" }, new[] { labels[0].Text, labels[1].Text, labels[2].Text, labels[3].Text });
		Assert.False(labels[3].gameObject.activeSelf);
		Assert.True(labels[2].gameObject.activeSelf);
		Application.systemLanguage = SystemLanguage.English;
		// Changing the language takes effect on the next frame.
		Engine.Frame();
		Assert.Equal("CLICK TO CONTINUE", labels[3].Text);
	}
}
