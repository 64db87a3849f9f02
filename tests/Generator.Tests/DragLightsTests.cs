/*
 * Drives the drag lights panel through pre-stage, staging and the count to Go, and checks each
 * lane's stage, the descriptions, the BHP bonus, the panel slide and reset. Build reuses
 * DragScreen at 0.25 s a frame. PreStaged lights both lanes with no delay and lets one frame pass.
 */
using UnityEngine;
using Xunit;
using Lights = UIDragLights.Lights;
using Side = UIDragLights.Side;

public class DragLightsTests
{
	DragScreen screen;
	UIDragLights lights;

	void Build()
	{
		Engine.DeltaTime = 0.25f;
		screen = new DragScreen(new GameModeDrag());
		lights = screen.lights;
	}

	void PreStaged()
	{
		lights.PreStage(0);
		Engine.Frame();
	}

	[Fact]
	public void PreStageLightsBothLanesAndShowsItsDescriptionAfterItsDelay()
	{
		Engine.Reset();
		Build();
		// With a delay of 1 s, the lights and description are still hidden at 0.75 s and shown by
		// 1.25 s.
		lights.PreStage(1);
		Engine.Run(0.75f);
		Assert.True(screen.left[0].IsHidden() && screen.right[0].IsHidden() && screen.descriptions[0].IsHidden());
		Engine.Run(0.5f);
		Assert.False(screen.left[0].IsHidden() || screen.right[0].IsHidden() || screen.descriptions[0].IsHidden());
		Assert.Equal(new[] { Lights.PreStage, Lights.PreStage }, lights.stageInfo.stage);
	}

	[Fact]
	public void StagingCountsFromPreStageOnlyAndTheRightLaneEarnsTheBonus()
	{
		Engine.Reset();
		Build();
		// Staging before pre-stage leaves the lane at None.
		lights.Staged(Side.Right);
		Assert.Equal(Lights.None, lights.stageInfo.stage[1]);
		PreStaged();
		Engine.Run(0.75f);
		lights.Staged(Side.Left);
		// One lane staging alone writes no descriptions.
		Assert.Equal(new[] { "", "" }, new[] { screen.descriptions[1].Text, screen.descriptions[2].Text });
		lights.Staged(Side.Right);
		Assert.Equal(new[] { Lights.Staged, Lights.Staged }, lights.stageInfo.stage);
		Assert.Equal(new[] { 0, 750 }, lights.stageInfo.earntBhp);
		// Both lanes staged 0.75 s after pre-stage give the staging time text, and only the right
		// lane earns 750 BHP.
		Assert.Equal(new[] { "STAGED IN 0.75s", "+750 BHP!" }, new[] { screen.descriptions[1].Text, screen.descriptions[2].Text });
		Assert.False(screen.right[1].IsHidden() || screen.descriptions[1].IsHidden() || screen.descriptions[2].IsHidden());
	}

	[Fact]
	public void ReadySetGoFollowOnlyWhileBothLanesShareAStage()
	{
		Engine.Reset();
		Build();
		PreStaged();
		lights.Staged(Side.Left);
		string seen = "";
		for (int i = 0; i < 8; i++)
		{
			Engine.Frame();
			seen += (int)lights.stageInfo.stage[0];
		}
		lights.Staged(Side.Right);
		for (int i = 0; i < 15; i++)
		{
			Engine.Frame();
			seen += (int)lights.stageInfo.stage[0];
		}
		// While only the left lane is staged its stage stays the same for all eight frames. Once
		// both are staged it holds for five more frames, changes every four frames (one second),
		// and ends on Go.
		Assert.Equal("11111111" + "111112222333344", seen);
		Assert.Equal(Lights.Go, lights.stageInfo.stage[1]);
		Assert.False(screen.right[4].IsHidden() || screen.descriptions[5].IsHidden());
	}

	[Fact]
	public void DescriptionPopsThenFadesThenHides()
	{
		Engine.Reset();
		Build();
		PreStaged();
		SpriteText description = screen.descriptions[0];
		Engine.Run(0.5f);
		Assert.NotEqual(Vector3.one, description.transform.localScale);
		Engine.Run(1);
		// At 0.5 s the description is still popping. By 1.5 s it is at full scale with alpha 0.75,
		// and by 2 s it is hidden.
		Assert.Equal((Vector3.one, 0.75f, false), (description.transform.localScale, description.color.a, description.IsHidden()));
		Engine.Run(0.5f);
		Assert.True(description.IsHidden());
	}

	[Fact]
	public void ShowAndHideSlideThePanel110UnitsAndBack()
	{
		Engine.Reset();
		Build();
		EZScreenPlacement placement = lights.GetComponent<EZScreenPlacement>();
		lights.Show(0.25f, 1f);
		Engine.Run(0.75f);
		// At 0.75 s, 0.5 s into the 1 s slide after the 0.25 s delay, x is 5 + 55 = 60. When the
		// slide ends it is 5 + 110 = 115.
		Assert.Equal(new Vector3(60, 7, 1.5f), placement.screenPos);
		Engine.Run(0.75f);
		Assert.Equal(new Vector3(115, 7, 2), placement.screenPos);
		lights.Hide(0.25f, 1f);
		Engine.Run(1.5f);
		// Hiding brings x back to 5, while z keeps rising by one with each slide.
		Assert.Equal(new Vector3(5, 7, 3), placement.screenPos);
	}

	[Fact]
	public void ResetHidesTheLightsAndPutsBothLanesBackToNone()
	{
		Engine.Reset();
		Build();
		PreStaged();
		lights.Staged(Side.Right);
		lights.Reset();
		// Reset hides the pre-stage and staged lights and puts both lanes back to None.
		Assert.True(screen.left[0].IsHidden() && screen.right[0].IsHidden() && screen.right[1].IsHidden());
		Assert.Equal(new[] { Lights.None, Lights.None }, lights.stageInfo.stage);
	}
}
