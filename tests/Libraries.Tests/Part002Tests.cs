/*
 * Tests for the controller demo, in which CharacterMovement shows the connected model, a plain
 * Moga or a Pro, and moves its buttons, sticks, triggers and pad. Each test builds the demo scene
 * and sets a connected state and controller version through MogaInput's static setters. It then
 * feeds in keys and axes and steps frames. Angle and AssertSame turn local Euler angles and
 * rotations into values that compare correctly across the 0/360 wrap.
 */
using UnityEngine;
using Xunit;

public class Part002Tests
{
	/// <summary>
	/// The connected state and the two supported controller versions, held as ints for the setters
	/// and for InlineData.
	/// </summary>
	const int Connected = (int)MogaMotionStates.ACTION_STATE_CONNECTED;
	const int Moga = (int)MogaSupportedControllers.APP_MOGA_SUPPORT;
	const int Pro = (int)MogaSupportedControllers.APP_MOGAPRO_SUPPORT;

	// The controller demo scene: the named models and parts CharacterMovement finds, the light, the detecting
	// plane, and MogaInput beside CharacterMovement. Models start turned 30 degrees.
	static void BuildScene()
	{
		new GameObject("Directional light").AddComponent<Light>();
		new GameObject("Detecting").AddComponent<MeshRenderer>();
		Model("Controller_Model", "A", "B", "X", "Y", "Start", "Select", "Left_Stick", "Right_Stick", "LeftNubOrigin", "RightNubOrigin", "Left_Trigger", "Right_Trigger");
		Model("Controller_Model_Pro", "A_Pro", "B_Pro", "X_Pro", "Y_Pro", "Start_Pro", "Select_Pro", "Left_Nub_Pro", "Right_Nub_Pro", "DPadX", "DPadY", "L1_Pro", "R1_Pro", "L2_Pro", "R2_Pro");
		GameObject demo = new GameObject("Demo");
		demo.AddComponent<MogaInput>();
		demo.AddComponent<CharacterMovement>();
	}

	static void Model(string name, params string[] parts)
	{
		GameObject model = new GameObject(name);
		model.AddComponent<Rigidbody>();
		// Each part is a direct child of its model, so its localPosition and localRotation are
		// what the tests read.
		foreach (string part in parts)
			new GameObject(part).transform.parent = model.transform;
		model.transform.rotation = Quaternion.Euler(0, 30, 0);
	}

	static void Connect(int version)
	{
		BuildScene();
		// The state is set first, then the version, then one frame runs so the demo picks its
		// model before any input arrives.
		MogaInput.SetState(Connected);
		MogaInput.SetSupportedVersion(version);
		Engine.Frame();
	}

	static Transform Part(string name)
	{
		return GameObject.Find(name).transform;
	}

	static float Angle(float degrees)
	{
		// Maps a stored Euler angle into -180..180, so 340 reads as -20.
		return Mathf.DeltaAngle(0, degrees);
	}

	static void AssertSame(Quaternion expected, Quaternion actual)
	{
		// Two rotations count as equal within 0.1 degrees.
		Assert.InRange(Quaternion.Angle(expected, actual), 0f, 0.1f);
	}

	static void Press(int key, int frames)
	{
		MogaInput.SetKey(key, true);
		Engine.Frames(frames);
	}

	[Fact]
	public void Controller_demo_shows_the_connected_model_moves_its_parts_and_waits_when_disconnected()
	{
		Engine.Reset();
		Connect(Pro);
		// Find skips inactive objects, so the null means the plain model is gone or hidden once a
		// Pro is connected.
		Assert.True(GameObject.Find("Controller_Model_Pro").activeSelf);
		Assert.Null(GameObject.Find("Controller_Model"));
		// When connected, the detecting plane is hidden and the light is at 0.98.
		Assert.False(GameObject.Find("Detecting").renderer.enabled);
		Assert.Equal(0.98f, GameObject.Find("Directional light").light.intensity);
		MogaInput.SetKey(96, true);
		MogaInput.SetAxis((int)MogaMotionAxis.AXIS_X, 1);
		Engine.Frame();
		// Key 96 pushes A_Pro in by 0.03, and a full AXIS_X tilts the left nub 2 degrees in one
		// frame.
		Assert.Equal(-0.03f, Part("A_Pro").localPosition.z, 4);
		Assert.Equal(-2f, Angle(Part("Left_Nub_Pro").localEulerAngles.y), 3);

		Transform pro = Part("Controller_Model_Pro");
		pro.rotation = Quaternion.Euler(10, 80, 0);
		// State 0 is not connected: the model returns to its starting turn, the light dims to 0.4
		// and the detecting plane shows again.
		MogaInput.SetState(0);
		Engine.Frame();
		AssertSame(Quaternion.Euler(0, 30, 0), pro.rotation);
		Assert.Equal(0.4f, GameObject.Find("Directional light").light.intensity);
		Assert.True(GameObject.Find("Detecting").renderer.enabled);

		MogaInput.SetState(Connected);
		// Reconnecting as a plain Moga swaps the shown model, and key 97 then moves B.
		MogaInput.SetSupportedVersion(Moga);
		MogaInput.SetKey(96, false);
		MogaInput.SetKey(97, true);
		Engine.Frame();
		Assert.Null(GameObject.Find("Controller_Model_Pro"));
		Assert.Equal(-0.03f, Part("B").localPosition.z, 4);
	}

	[Theory]
	[InlineData("Left_Nub_Pro", MogaMotionAxis.AXIS_X, MogaMotionAxis.AXIS_Y)]
	[InlineData("Right_Nub_Pro", MogaMotionAxis.AXIS_Z, MogaMotionAxis.AXIS_RZ)]
	public void Pro_stick_tilts_its_nub_up_to_twenty_degrees_and_centres_when_released(string nub, MogaMotionAxis horizontal, MogaMotionAxis vertical)
	{
		Engine.Reset();
		Connect(Pro);
		MogaInput.SetAxis((int)horizontal, 1);
		MogaInput.SetAxis((int)vertical, 0.5f);
		Engine.Frames(5);
		// Each frame adds 2 degrees per unit of axis, so after 5 frames an axis of 1 gives -10 on
		// y and 0.5 gives 5 on x.
		Assert.Equal(-10f, Angle(Part(nub).localEulerAngles.y), 3);
		Assert.Equal(5f, Angle(Part(nub).localEulerAngles.x), 3);
		Engine.Frames(20);
		// After 25 frames both angles are held at 20 degrees, though the axes alone would give -50
		// and 25.
		Assert.Equal(-20f, Angle(Part(nub).localEulerAngles.y), 3);
		Assert.Equal(20f, Angle(Part(nub).localEulerAngles.x), 3);
		MogaInput.SetAxis((int)horizontal, 0);
		MogaInput.SetAxis((int)vertical, 0);
		Engine.Frame();
		// Releasing both axes centres the nub within one frame.
		AssertSame(Quaternion.identity, Part(nub).localRotation);
	}

	[Theory]
	[InlineData("Left_Stick", MogaMotionAxis.AXIS_X, MogaMotionAxis.AXIS_Y)]
	[InlineData("Right_Stick", MogaMotionAxis.AXIS_Z, MogaMotionAxis.AXIS_RZ)]
	public void Moga_stick_slides_by_axis_times_frame_time_and_returns_to_its_origin(string stick, MogaMotionAxis horizontal, MogaMotionAxis vertical)
	{
		Engine.Reset();
		Connect(Moga);
		Engine.DeltaTime = 0.1f;
		MogaInput.SetAxis((int)horizontal, 1);
		MogaInput.SetAxis((int)vertical, 0.5f);
		Engine.Frames(4);
		// With a frame time of 0.1 over 4 frames, 1 × 0.1 × 4 = 0.4 and 0.5 × 0.1 × 4 = 0.2, both
		// on the negative side.
		Assert.Equal(-0.4f, Part(stick).localPosition.x, 4);
		Assert.Equal(-0.2f, Part(stick).localPosition.y, 4);
		MogaInput.SetAxis((int)horizontal, 0);
		MogaInput.SetAxis((int)vertical, 0);
		Engine.Frame();
		// With both axes at zero, the stick is back at its origin after one frame.
		Assert.Equal(0f, Part(stick).localPosition.magnitude, 4);
	}

	[Theory]
	[InlineData(Moga, 96, "A", 2)]
	[InlineData(Moga, 97, "B", 2)]
	[InlineData(Moga, 99, "X", 2)]
	[InlineData(Moga, 100, "Y", 2)]
	[InlineData(Moga, 108, "Start", 2)]
	[InlineData(Moga, 109, "Select", 2)]
	[InlineData(Moga, 102, "Left_Trigger", 1)]
	[InlineData(Moga, 103, "Right_Trigger", 1)]
	[InlineData(Pro, 106, "Left_Nub_Pro", 2)]
	[InlineData(Pro, 107, "Right_Nub_Pro", 2)]
	public void Button_goes_in_on_down_and_out_on_up(int version, int key, string button, int axis)
	{
		Engine.Reset();
		Connect(version);
		Press(key, 3);
		// A held button sits 0.03 in along the given local axis: z for the face buttons and nubs,
		// y for the Moga triggers.
		Assert.Equal(-0.03f, Part(button).localPosition[axis], 4);
		MogaInput.SetKey(key, false);
		Engine.Frames(2);
		// Two frames after release the button is back at 0.
		Assert.Equal(0f, Part(button).localPosition[axis], 4);
	}

	[Theory]
	[InlineData(MogaMotionAxis.AXIS_LTRIGGER, "L2_Pro")]
	[InlineData(MogaMotionAxis.AXIS_RTRIGGER, "R2_Pro")]
	public void Pro_trigger_turns_with_its_pull_up_to_twelve_and_a_half_degrees(MogaMotionAxis trigger, string part)
	{
		Engine.Reset();
		Connect(Pro);
		MogaInput.SetAxis((int)trigger, 0.5f);
		Engine.Frame();
		// The angle is -12.5 degrees per unit of pull: 0.5 gives -6.25, 2 is held at -12.5, and
		// 0.2 gives -2.5. So each frame sets the angle from the current pull rather than adding to
		// it.
		Assert.Equal(-6.25f, Angle(Part(part).localEulerAngles.z), 3);
		MogaInput.SetAxis((int)trigger, 2f);
		Engine.Frame();
		Assert.Equal(-12.5f, Angle(Part(part).localEulerAngles.z), 3);
		MogaInput.SetAxis((int)trigger, 0.2f);
		Engine.Frame();
		Assert.Equal(-2.5f, Angle(Part(part).localEulerAngles.z), 3);
	}

	[Theory]
	[InlineData(19, "DPadX", 2, -7.5f)]
	[InlineData(20, "DPadX", 2, 7.5f)]
	[InlineData(21, "DPadY", 0, 7.5f)]
	[InlineData(22, "DPadY", 0, -7.5f)]
	public void Pro_dpad_tilts_while_held(int key, string pivot, int axis, float degrees)
	{
		Engine.Reset();
		Connect(Pro);
		Press(key, 2);
		// Keys 19 and 20 tilt DPadX about z, and 21 and 22 tilt DPadY about x, by 7.5 degrees each
		// way.
		Assert.Equal(degrees, Angle(Part(pivot).localEulerAngles[axis]), 3);
		MogaInput.SetKey(key, false);
		Engine.Frame();
		// Release returns the pivot to its rest rotation in one frame.
		AssertSame(Quaternion.identity, Part(pivot).localRotation);
	}

	[Theory]
	[InlineData(Moga, "Controller_Model")]
	[InlineData(Pro, "Controller_Model_Pro")]
	public void L1_and_R1_turn_the_model_back_and_A_and_B_stop_it(int version, string name)
	{
		Engine.Reset();
		Connect(version);
		Transform model = Part(name);
		model.rotation = Quaternion.Euler(10, 80, 0);
		model.rigidbody.velocity = Vector3.one;
		model.rigidbody.angularVelocity = Vector3.one;
		// Keys 102 and 103 together restore the model's starting turn and clear its velocity.
		MogaInput.SetKey(102, true);
		MogaInput.SetKey(103, true);
		Engine.Frame();
		AssertSame(Quaternion.Euler(0, 30, 0), model.rotation);
		Assert.Equal(Vector3.zero, model.rigidbody.velocity);
		model.rigidbody.velocity = Vector3.one;
		model.rigidbody.angularVelocity = Vector3.one;
		// Keys 96 and 97 clear both the linear and angular velocity set just before.
		MogaInput.SetKey(96, true);
		MogaInput.SetKey(97, true);
		Engine.Frame();
		Assert.Equal(Vector3.zero, model.rigidbody.velocity);
		Assert.Equal(Vector3.zero, model.rigidbody.angularVelocity);
	}
}
