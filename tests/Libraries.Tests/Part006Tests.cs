/*
 * Tests that WP8Admob fires its received callback on request and its dismissed callback on show,
 * logging errors only outside the editor.
 */
using UnityEngine;
using UNITYWP8;
using Xunit;

public class Part006Tests
{
	[Theory]
	[InlineData(false, 3)]
	[InlineData(true, 0)]
	public void Ad_request_is_received_and_show_is_dismissed_logging_errors_outside_the_editor(bool editor, int errors)
	{
		// Resets shared Engine state first so the log count is this test's alone.
		Engine.Reset();
		Application.isEditor = editor;
		int received = 0, dismissed = 0;
		WP8Admob ad = new WP8Admob("ad-unit", () => received++, () => dismissed++, null, true);
		ad.RequestInterstitial();
		Assert.Equal(1, received);
		Assert.Equal(0, dismissed);
		ad.ShowInterstial();
		Assert.Equal(1, dismissed);
		// Only entries 1 and 2 of three are checked.
		Assert.Equal(errors, Engine.Log.Count);
		if (errors > 0)
			Assert.Equal(new[] { "Error: WP8Admob RequestInterstitial called, but currently using fake assembly",
				"Error: WP8Admob showinterstitial called, but currently using fake assembly" }, Engine.Log.GetRange(1, 2));
	}
}
