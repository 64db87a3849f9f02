/*
 * Builds the drag screen and drives a truck along a three-node racing line to check the splits
 * HUD. It covers split and total times, lead and position texts, show and hide delays, the
 * too-early notice, language labels, the drag count-up timer and the shared timer list. DragScreen
 * wires every child before activating the screen. Begin adds a line with a split at 100 m and a
 * finish at 400 m. Drive advances frames, runs the splits' fixed update and reports distance in
 * that order.
 */
using System.Collections.Generic;
using System.Linq;
using Generator;
using UnityEngine;
using Xunit;

/// <summary>
/// The drag screen "ui_drag" with its splits HUD and lights panel, in a scene whose game mode
/// machine runs the given mode.
/// </summary>
class DragScreen
{
	public UIDrag ui;
	public UIDragSplits splits;
	public UIDragLights lights;
	public UIButton[] left, right;
	public SpriteText[] descriptions;

	public DragScreen(GameMode mode)
	{
		// The game mode machine is created first so the screen finds the mode when it wakes.
		UiScene.Machine(mode);
		// The screen is built inactive so its fields are filled before Awake runs when it is
		// activated at the end.
		ui = UiScene.Sleeping<UIDrag>("ui_drag");
		ui.split = UiScene.Add<UVTimerText>("split", ui);
		ui.tooEarly = UiScene.Add<SpriteText>("too_early", ui);
		splits = ui.dragSplits = UiScene.Add<UIDragSplits>("ui_drag_splits", ui);
		splits.bestTime = UiScene.Add<UVTimerText>("best", splits);
		splits.totalTime = UiScene.Add<UVTimerText>("total", splits);
		splits.reaction = UiScene.Add<UVTimerText>("reaction", splits);
		splits.position = UiScene.Add<SpriteText>("position", splits);
		// The lead text sits on an object that has a MeshRenderer, which the lead test reads for
		// its brightness.
		splits.lead = UiScene.Add<MeshRenderer>("lead", splits).gameObject.AddComponent<SpriteText>();
		splits.leadLabel = UiScene.Add<SpriteText>("lead_label", splits);
		splits.labels = new[] { "label_best", "label_reaction", "label_time" }.Select(n => UiScene.Add<SpriteText>(n, splits)).ToArray();
		lights = ui.dragLights = UiScene.Add<UIDragLights>("ui_drag_lights", ui);
		lights.dragInstance = ui;
		// This placement (5, 7, 1) is the rest position that the lights slide tests measure from.
		lights.gameObject.AddComponent<EZScreenPlacement>().screenPos = new Vector3(5, 7, 1);
		// These light and description fields are non-public, so they are set through reflection.
		UiScene.Set(lights, "leftLights", left = UiScene.Many<UIButton>("left", lights, 6));
		UiScene.Set(lights, "rightLights", right = UiScene.Many<UIButton>("right", lights, 6));
		UiScene.Set(lights, "descriptions", descriptions = UiScene.Many<SpriteText>("description", lights, 7));
		foreach (SpriteText description in descriptions)
			description.Hide(true);
		UiScene.Add<SpriteText>("react_bad", lights);
		UiScene.Add<SpriteText>("react_good", lights);
		// Only a drag mode gets the screen assigned; garage mode is left without one.
		if (mode is GameModeDrag)
			((GameModeDrag)mode).dragInstance = ui;
		ui.gameObject.SetActive(true);
		Engine.Frame();
	}
}

public class DragHudTests
{
	DragScreen screen;
	RacingLine line;
	float start;

	void Begin(GameMode mode)
	{
		Engine.DeltaTime = 0.25f;
		screen = new DragScreen(mode);
		line = new GameObject("racing_line").AddComponent<RacingLine>();
		line.nodes = new List<RacingLineNode> {
			new RacingLineNode { position = Vector3.zero },
			new RacingLineNode { nodeType = NodeType.Split, position = new Vector3(0, 0, 100), distance = 100 },
			new RacingLineNode { nodeType = NodeType.Finish, position = new Vector3(0, 0, 400), distance = 400 } };
		screen.splits.Begin(line);
		// The start time is taken after the construction frame, so travelled distance is measured
		// from here.
		start = Time.time;
	}

	/// <summary>
	/// The truck runs at 40 m/s; the HUD is updated each step by its owner.
	/// </summary>
	void Drive(float seconds)
	{
		// The 0.01 s margin keeps float rounding in Time.time from running one frame too many.
		for (float end = Time.time + seconds - 0.01f; Time.time < end; )
		{
			Engine.Frame();
			screen.splits.ManualFixedUpdate();
			// Distance is elapsed time times 40, so the split at 100 m is passed at 2.5 s and the
			// finish at 400 m at 10 s.
			line.Travelled((Time.time - start) * 40);
		}
	}

	[Fact]
	public void SplitsTimeTheRaceAndShowEachCheckpointOnTheDragScreen()
	{
		Engine.Reset();
		Begin(new GameModeDrag());
		Drive(1.75f);
		// Before the split the split text is empty. From 2.25 s it runs, it holds 02.500 once 100
		// m is passed, it runs again by 4.25 s, and at 10 s both texts read 10.000.
		Assert.Equal(("01.750", ""), (screen.splits.totalTime.Text, screen.ui.split.Text));
		Drive(0.5f);
		Assert.Equal("02.250", screen.ui.split.Text);
		Drive(0.25f);
		Assert.Equal("02.500", screen.ui.split.Text);
		Drive(1.25f);
		Assert.Equal(("03.750", "02.500"), (screen.splits.totalTime.Text, screen.ui.split.Text));
		Drive(0.5f);
		Assert.Equal("04.250", screen.ui.split.Text);
		Drive(6.5f);
		Assert.Equal(("10.000", "10.000"), (screen.splits.totalTime.Text, screen.ui.split.Text));
	}

	[Fact]
	public void OutsideDragModeTheSplitsLeaveTheDragScreenAlone()
	{
		Engine.Reset();
		Begin(new GameModeGarage());
		screen.ui.split.Text = "-";
		Drive(4);
		// In garage mode the total time still runs, but the drag screen's split text keeps
		// whatever it was given.
		Assert.Equal(("04.000", "-"), (screen.splits.totalTime.Text, screen.ui.split.Text));
	}

	[Theory]
	[InlineData(0.52f, 0.5f, "[#00ff12]26", 1.5f)]
	[InlineData(0.5f, 0.52f, "26", 1f)]
	public void LeadIsInFeetGreenAndBrightWhenAhead(float player, float competitor, string text, float brightness)
	{
		Engine.Reset();
		Begin(new GameModeDrag());
		// A gap of 0.02 of a 400 m race is 8 m, which shows as 26 ft. Being ahead adds the green
		// tag and sets brightness 1.5.
		screen.splits.Positions(player, competitor, 400);
		screen.splits.UpdateLead();
		Assert.Equal(text, screen.splits.lead.Text);
		Assert.Equal(brightness, screen.splits.lead.renderer.material.GetFloat("_Brightness"));
	}

	[Fact]
	public void PositionChangesAndPopsOnlyOnAnOvertake()
	{
		Engine.Reset();
		screen = new DragScreen(new GameModeDrag());
		SpriteText position = screen.splits.position;
		screen.splits.Positions(0.6f, 0.5f, 400);
		// The first report, with the player ahead, leaves the position text empty.
		Assert.Equal("", position.Text);
		screen.splits.Positions(0.4f, 0.5f, 400);
		// Falling behind writes "2nd" at zero scale, and the pop has grown to full scale one
		// second later.
		Assert.Equal(("2nd", Vector3.zero), (position.Text, position.transform.localScale));
		Engine.Run(1);
		screen.splits.Positions(0.3f, 0.5f, 400);
		screen.splits.Positions(0.5f, 0.5f, 400);
		// Further reports without an overtake, including a tie, keep "2nd" and start no new pop.
		Assert.Equal(("2nd", Vector3.one), (position.Text, position.transform.localScale));
		screen.splits.Positions(0.6f, 0.5f, 400);
		Assert.Equal("[#00ff12]1st", position.Text);
	}

	[Fact]
	public void ResetClearsTheDragScreenAndStopsTheTiming()
	{
		Engine.Reset();
		Begin(new GameModeDrag());
		screen.splits.Positions(0.4f, 0.6f, 400);
		screen.splits.UpdateLead();
		screen.lights.PreStage(0);
		screen.ui.TooEarly();
		Drive(3);
		screen.ui.Reset();
		Drive(1);
		UIDragSplits splits = screen.splits;
		// After Reset another second of driving leaves the total at 03.000, so the timing has
		// stopped, and the lead, position, label and split texts are cleared.
		Assert.Equal(new[] { "", "", "", "", "03.000" }, new[] { splits.lead.Text, splits.position.Text, splits.leadLabel.Text, screen.ui.split.Text, splits.totalTime.Text });
		splits.Positions(0.4f, 0.6f, 400);
		// After the reset, a report with the player behind shows "2nd" straight away.
		Assert.Equal("2nd", splits.position.Text);
		Assert.Equal(Vector3.zero, screen.ui.tooEarly.transform.localScale);
		Assert.True(screen.left[0].IsHidden());
	}

	[Fact]
	public void SplitsHudShowsAndHidesAfterItsDelay()
	{
		Engine.Reset();
		screen = new DragScreen(new GameModeDrag());
		UIDragSplits splits = screen.splits;
		Assert.False(splits.Visibility || splits.totalTime.renderer.enabled);
		// Show(1, 0) keeps the HUD hidden at 0.75 s and shows it, with its timers' renderers
		// enabled, by 1.25 s.
		splits.Show(1, 0);
		Engine.Run(0.75f);
		Assert.False(splits.Visibility);
		Engine.Run(0.5f);
		Assert.True(splits.Visibility && splits.totalTime.renderer.enabled && splits.reaction.renderer.enabled);
		// Hide(0.5, 0) keeps it visible at 0.25 s and hides it, renderers included, by 0.75 s.
		splits.Hide(0.5f, 0);
		Engine.Run(0.25f);
		Assert.True(splits.Visibility);
		Engine.Run(0.5f);
		Assert.False(splits.Visibility || splits.bestTime.renderer.enabled);
	}

	[Fact]
	public void TooEarlyShowsForTwoSeconds()
	{
		Engine.Reset();
		Engine.DeltaTime = 0.25f;
		screen = new DragScreen(new GameModeDrag());
		Transform tooEarly = screen.ui.tooEarly.transform;
		Assert.Equal(Vector3.zero, tooEarly.localScale);
		screen.ui.TooEarly();
		// The notice is still at full scale at 1.75 s and back to zero by 2.25 s.
		Engine.Run(1.75f);
		Assert.Equal(Vector3.one, tooEarly.localScale);
		Engine.Run(0.5f);
		Assert.Equal(Vector3.zero, tooEarly.localScale);
	}

	[Fact]
	public void DragScreenLabelsAreInTheCurrentLanguage()
	{
		Engine.Reset();
		Application.systemLanguage = SystemLanguage.German;
		screen = new DragScreen(new GameModeDrag());
		Assert.Equal(new[] { "BESTZEIT", "REAKTION", "ZEIT" }, screen.splits.labels.Select(l => l.Text));
		// Menu.GetText looks the text up by its path under the screen.
		Assert.Equal("SUPER!!", Menu.GetText("ui_drag/ui_drag_lights/react_good").Text);
	}

	[Fact]
	public void DragTimeCountsUpOnTheGameClockFromItsPrefab()
	{
		Engine.Reset();
		Engine.DeltaTime = 0.25f;
		UiScene.Machine(null);
		UIDragTime time = UiScene.Sleeping<UIDragTime>("ui_drag_time");
		time.splits = UiScene.Many<SpriteText>("split", time, 3);
		time.totalTime = UiScene.Add<SpriteText>("total", time);
		time.bestTime = UiScene.Add<SpriteText>("best", time);
		time.gameObject.SetActive(true);
		// The count starts from 5 s, so 1.25 s later it reads 06:25 on a timer object named
		// TimerCountUp.
		time.Drag(5);
		Engine.Run(1.25f);
		Assert.Equal(("TimerCountUp", "06:25"), (time.totalTimer.name, time.totalTimer.TimerText.Text));
	}

	[Fact]
	public void TimersTickEveryTimerUntilClearedAndCountDownStopsAtZero()
	{
		Engine.Reset();
		Engine.DeltaTime = 0.25f;
		Timers.ClearAll();
		UITimerCountDown down = Timers.CreateCountDown(TimerFormat.SSmm, 3, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_TOP, -10, 20);
		// The placement takes the last argument as x and the one before it as y, giving (20, -10,
		// 1).
		Assert.Equal(("03:000", new Vector3(20, -10, 1)), (down.TimerText.Text, down.GetComponent<EZScreenPlacement>().screenPos));
		down.StartTimer(1);
		for (int i = 0; i < 6; i++)
		{
			Engine.Frame();
			// Timers only advance through ManualUpdate, which runs once after each frame.
			Timers.ManualUpdate();
		}
		// After six frames (1.5 s) the countdown reads 00:00 and does not go below it.
		Assert.Equal("00:00", down.TimerText.Text);
		Timers.ClearAll();
		Timers.ManualUpdate();
		// The destroyed timer compares equal to null through Unity's overloaded equality, so
		// ClearAll has removed it.
		Assert.True(down == null);
	}
}
