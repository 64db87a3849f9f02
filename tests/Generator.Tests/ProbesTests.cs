/*
 * Run small diagnostic components for a few frames and check what they log or draw: mesh vertices
 * printed as C# code, a one-off tick timing, a visibility message, a joystick axis and a wheel's
 * debug rays.
 */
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
		// Three frames still give exactly one line per vertex across both meshes, so the dump
		// happens only at start.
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
		// Only the two frames in which the renderer is visible produce a log line.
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

	[Theory]
	[InlineData(0f, 0f, 0f, -15f, 0f, 0f, 15f)]
	[InlineData(180f, 40f, -17.14f, -11.49f, 0f, 0f, 15f)]
	public void TestWheelDrawsItsRays(float yaw, float lean, float fx, float fy, float fz, float ux, float uz)
	{
		Engine.Reset();
		new GameObject("Wheel").AddComponent<TestWheel>().transform.rotation = Quaternion.Euler(0, yaw, lean);
		Engine.Frames(2);
		Assert.Equal(6, Engine.Rays.Count);
		Assert.Equal(Color.gray, Engine.Rays[3].color);
		// The fourth ray is gray and its direction changes with the wheel's rotation, while the
		// fifth ray stays (0, 0, 15) in both cases.
		Assert.True(Vector3.Distance(new Vector3(fx, fy, fz), Engine.Rays[3].dir) < 0.01f, Engine.Rays[3].dir.ToString());
		Assert.True(new Vector3(ux, 0, uz) == Engine.Rays[4].dir);
	}
}
