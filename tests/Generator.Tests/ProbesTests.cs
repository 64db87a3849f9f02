using UnityEngine;
using Xunit;

public class ProbesTests
{
	[Fact]
	public void GetMeshLogsEachVertexAsCodeOnceAtStart()
	{
		Engine.Reset();
		Mesh a = new Mesh { vertices = new[] { new Vector3(1, 2.5f, -3), new Vector3(0, 0, 4) } };
		Mesh b = new Mesh { vertices = new[] { new Vector3(-0.25f, 6, 0) } };
		new GameObject("Probe").AddComponent<GetMesh>().mesh = new[] { a, b };
		Engine.Frames(3);
		Assert.Equal(new[] { "new Vector3(1f , 2.5f , -3f)", "new Vector3(0f , 0f , 4f)", "new Vector3(-0.25f , 6f , 0f)" }, Engine.Log);
	}

	[Fact]
	public void PseudoTestLogsItsTimingInTicksOnce()
	{
		Engine.Reset();
		new GameObject("Probe").AddComponent<PseudoTest>();
		Engine.Frames(2);
		Assert.True(long.Parse(Assert.Single(Engine.Log)) >= 0);
	}

	[Fact]
	public void ImVisibleLogsOnlyWhileSeen()
	{
		Engine.Reset();
		GameObject go = new GameObject("Probe");
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		go.AddComponent<ImVisible>();
		Engine.Frame();
		renderer.isVisible = true;
		Engine.Frames(2);
		renderer.isVisible = false;
		Engine.Frame();
		Assert.Equal(new[] { "I'm Visible!", "I'm Visible!" }, Engine.Log);
	}

	[Fact]
	public void Test12LogsItsAxisEachFrame()
	{
		Engine.Reset();
		new GameObject("Probe").AddComponent<Test12>();
		Engine.Frame();
		Input.SetAxis("Joy Axis 1", -0.5f);
		Engine.Frame();
		Assert.Equal(new[] { "0", "-0.5" }, Engine.Log);
	}

	// The engine stand-in keeps no record of Debug.DrawRay, so this only runs the probe through its turned, leaning branch.
	[Fact]
	public void TestWheelDrawsItsRaysWhenTurnedAndLeaning()
	{
		Engine.Reset();
		new GameObject("Wheel").AddComponent<TestWheel>().transform.rotation = Quaternion.Euler(0, 180, 40);
		Engine.Frames(2);
		Assert.Empty(Engine.Log);
	}
}
