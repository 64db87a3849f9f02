/*
 * Tests the static Cameras registry, which creates each camera kind from the camera prefab. It
 * covers enabling and disabling by name, removal by name or by owner, and the player-usable
 * filter. Culling mask, follow and look-at settings are pushed to the registered cameras. The
 * audio listener and shadow target are moved along with the current camera. All of this state
 * lives in statics (the Cameras lists, Cameras.shadow, shadowTarget, Layers.Instance and the truck
 * and owner fields below), so every test begins with Fresh. Make maps a short kind string to one
 * Create overload, so a single theory covers every kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Generator;
using UnityEngine;
using Xunit;

public class CamerasTests
{
	/// <summary>
	/// Shared target for the cameras Make creates; Fresh replaces it with a new object at the
	/// origin.
	/// </summary>
	static Transform truck;
	/// <summary>
	/// Default owner passed by Make. ClearAllFromOwner tests compare it against cameras made with
	/// other owners.
	/// </summary>
	static GameObject owner;

	// A fresh scene; drops what an earlier test registered, gives the game cameras layer 14, a truck to look at and an owner.
	static void Fresh()
	{
		Engine.Reset();
		Cameras.ClearAll();
		// ClearAll leaves the shadow statics set, as the ClearAll test shows. They are nulled here
		// so that no object from an earlier test is reused.
		Cameras.shadow = null;
		Cameras.shadowTarget = null;
		// Mask 1 << 14 is 16384. Each newly created camera is expected to copy it into its
		// cullingMask.
		UiScene.Set(Layers.Instance, "gameCameras", (LayerMask)(1 << 14));
		truck = new GameObject("Truck").transform;
		owner = new GameObject("Owner");
	}

	static CameraBase Make(string kind, string name, UnityEngine.Object who = null, bool use = true)
	{
		// A null who falls back to the shared owner, so callers pass an object only when ownership
		// matters.
		UnityEngine.Object owner = who ?? CamerasTests.owner;
		switch (kind)
		{
			// The use flag is passed last to every overload. The usable-list test shows that false
			// keeps a camera out of UsableCameraList and GetCameras(owner, true).
			case "static": return Cameras.CreateStatic(name, owner, truck, 60, false, 5, use);
			case "staticAt": return Cameras.CreateStatic(name, owner, null, new Vector3(1, 2, 3), Quaternion.identity, 60, false, 5, use);
			case "staticLocked": return Cameras.CreateStatic(name, owner, truck, new Vector3(1, 2, 3), Quaternion.identity, 60, Vector3.up, false, 5, use);
			case "lookAt": return Cameras.CreateLookAt(name, owner, truck, 1, new Vector3(0, 2, -10), true, 60, 30, 5, 100, 2, 0, use);
			case "orbit": return Cameras.CreateOrbit(name, owner, truck, Vector3.up, 30, new Vector3(0, 2, -10), true, use);
			case "follow": return Cameras.CreateFollow(name, owner, truck, null, use);
			case "followFull": return Cameras.CreateFollow(name, owner, truck, false, 2, 8, 3, 4, 1, null, false, 0, 1, 1, 0.1f, 1, 1, 60, 70, 55, null, use);
			case "lookFrame": return Cameras.CreateLookFrame(name, owner, truck, truck, 6, 2, 3, 3, null, 0, use);
			case "mouseOrbit": return Cameras.CreateMouseOrbit(name, owner, truck, 6, use);
			case "rotate": return Cameras.CreateRotate(name, owner, truck, 6, use);
			// Any kind not listed above, including "mouse", builds a mouse camera.
			default: return Cameras.CreateMouse(name, owner, 1, 1, new Vector3(0, 2, -10), Vector3.zero, use);
		}
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Positions pass when they are within 0.001 of each other; the message prints both
		// vectors.
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, expected + " != " + actual);
	}

	[Theory]
	[InlineData("static", "CameraStatic")]
	[InlineData("staticAt", "CameraStatic")]
	[InlineData("staticLocked", "CameraStatic")]
	[InlineData("lookAt", "CameraLookAt")]
	[InlineData("orbit", "CameraOrbit")]
	[InlineData("follow", "CameraFollow")]
	[InlineData("followFull", "CameraFollow")]
	[InlineData("lookFrame", "CameraSmoothLookFrame")]
	[InlineData("mouseOrbit", "CameraMouseOrbit")]
	[InlineData("rotate", "CameraRotate")]
	[InlineData("mouse", "CameraMouse")]
	public void CreateRegistersADisabledPrefabCameraWithTheGameMask(string kind, string type)
	{
		Fresh();
		CameraBase cam = Make(kind, "Cam");
		// Checks that the prefab the factories copy carries a Camera component.
		Assert.NotNull(((GameObject)Resources.Load("Assets/Objects/camera")).GetComponent<Camera>());
		Assert.Equal(type, cam.GetType().Name);
		// Exactly one Camera means the factory did not add a second camera on top of the prefab's.
		Assert.Single(cam.GetComponents<Camera>());
		Assert.False(cam.camera.enabled);
		// 1 << 14 comes from Fresh's gameCameras mask. The far plane of 15000 replaces the 1000
		// default.
		Assert.Equal(1 << 14, cam.camera.cullingMask);
		Assert.Equal(15000f, cam.camera.farClipPlane);
		Assert.Same(cam, Cameras.CameraList["Cam"].Camera);
	}

	[Fact]
	public void CreateStaticPlacesOnTheParentOrAtTheWorldPose()
	{
		Fresh();
		truck.position = new Vector3(5, 0, 0);
		truck.rotation = Quaternion.Euler(0, 90, 0);
		// With the truck as parent and no pose given, the camera sits at the truck's position (5,
		// 0, 0).
		Near(truck.position, Make("static", "A").transform.position);
		CameraBase b = Make("staticLocked", "B");
		Assert.Same(truck, b.transform.parent);
		// The locked overload keeps the truck as parent, yet the pose it is given is a world pose:
		// the camera lands at (1, 2, 3) despite the truck's offset and 90° turn.
		Near(new Vector3(1, 2, 3), b.transform.position);
		Near(new Vector3(1, 2, 3), Cameras.CreateStatic("C", owner, null, new Vector3(1, 2, 3), Quaternion.identity, 60, Vector3.up, false, 5, true).transform.position);
	}

	[Fact]
	public void CreateFollowTakesSettingsDefaultsThatTheLongFormOverrides()
	{
		Fresh();
		CameraFollow s = (CameraFollow)Make("follow", "S");
		CameraFollow l = (CameraFollow)Make("followFull", "L");
		Assert.Equal(Settings.Instance.Cameras.distance, s.distance);
		Assert.Equal(Settings.Instance.Cameras.lookAtHeight, s.LookAtHeight);
		// The long form's 8, 3, false and 55 end up in distance, height, lerpToTarget and the
		// field of view, overriding the Settings defaults that the short form takes.
		Assert.Equal(new object[] { 8f, 3f, false, 55f }, new object[] { l.distance, l.height, l.lerpToTarget, l.camera.fieldOfView });
	}

	[Fact]
	public void LookAtGroupGathersEarlierLookAtsOfItsNumberAndShowsTheNearest()
	{
		Fresh();
		CameraBase near = Make("lookAt", "Near");
		CameraBase far = Make("lookAt", "Far");
		far.transform.position = new Vector3(0, 2, -50);
		// Number 2 differs from the group's number 1, so this look-at camera stays out of the
		// group.
		Cameras.CreateLookAt("Other", owner, truck, 2, Vector3.zero, false, 60, 60, 1, 100, 1, 0, true);
		CameraLookAtGroup group = (CameraLookAtGroup)Cameras.CreateLookAtGroup("Group", owner, truck, 1, 1, 5, true);
		// Made after the group, so it is not gathered even though its number is 1.
		Make("lookAt", "Later");
		Assert.Equal(new[] { near, far }, group.cameras.Cast<CameraBase>());
		// Moving Far to (0, 2, -50) makes it the farther of the two from the truck at the origin.
		// After one frame only Near is on.
		Cameras.EnableCamera("Group");
		Engine.Frame();
		Assert.True(near.camera.enabled);
		Assert.False(far.camera.enabled);
	}

	[Fact]
	public void EnableCameraShowsOnlyItMovesTheListenerAndMakesATarget()
	{
		Fresh();
		CameraBase chase = Make("follow", "Chase");
		CameraBase still = Make("staticAt", "Still");
		Assert.Same(still, Cameras.EnableCamera("Still"));
		Assert.True(still.camera.enabled);
		Assert.False(chase.camera.enabled);
		Assert.Same(still.transform, AudioListen.Instance.transform.parent);
		// The audio listener becomes a child of the enabled camera at local zero, so it hears from
		// the camera's exact spot.
		Near(Vector3.zero, AudioListen.Instance.transform.localPosition);
		Assert.Equal("CameraTarget", still.target.name);
		Assert.Same(still.transform, still.target.parent);
		// Still stands at (1, 2, 3) with no rotation. Its CameraTarget child lies 25 units ahead
		// along +z, at (1, 2, 28).
		Near(new Vector3(1, 2, 28), still.target.position);
		// An unknown name changes nothing and returns the camera that is already current.
		Assert.Same(still, Cameras.EnableCamera("Nobody"));
		Assert.True(still.camera.enabled);
		Cameras.EnableCamera("Chase");
		Assert.True(chase.camera.enabled);
		Assert.False(still.camera.enabled);
		Assert.Same(chase, Cameras.CurrentCamera());
	}

	[Theory]
	[InlineData("MyFollowCam", true)]
	[InlineData("Chase", false)]
	public void EnableCameraSetsFollowModeByName(string name, bool follow)
	{
		Fresh();
		Make("staticAt", name);
		// Follow mode starts opposite to the expected value, so the assertion shows that
		// EnableCamera set it rather than left it.
		Cameras.CameraFollow = !follow;
		Cameras.EnableCamera(name);
		Assert.Equal(follow, Cameras.CameraFollow);
	}

	[Fact]
	public void DisableCameraTurnsItOffAndIgnoresUnknownNames()
	{
		Fresh();
		CameraBase cam = Make("orbit", "A");
		Cameras.EnableCamera("A");
		Cameras.DisableCamera("A");
		// A name that is not registered is ignored without an exception.
		Cameras.DisableCamera("Nobody");
		Assert.False(cam.camera.enabled);
	}

	[Fact]
	public void RemoveDestroysTheCameraAndDropsItFromTheListsAndTheUI()
	{
		Fresh();
		CameraBase a = Make("follow", "A");
		CameraBase b = Make("rotate", "B");
		UIManager ui = new GameObject("UI").AddComponent<UIManager>();
		// The UI manager holds one settings entry per camera; removing A must drop only A's entry
		// and keep the same object for B.
		EZCameraSettings other = new EZCameraSettings { camera = b.camera };
		ui.uiCameras = new[] { new EZCameraSettings { camera = a.camera }, other };
		Cameras.shadowTarget = new GameObject("ShadowTarget").transform;
		Cameras.EnableCamera("B");
		Cameras.Remove("A");
		Assert.True(a == null);
		Assert.Equal(new[] { "B" }, Cameras.CameraList.Keys);
		Assert.Equal(new[] { "B" }, Cameras.UsableCameraList.Select(c => c.Name));
		Assert.Equal(new[] { other }, ui.uiCameras);
		// B is the current camera here, yet removing A still leaves the shadow target with no
		// parent.
		Assert.Null(Cameras.shadowTarget.parent);
		// A name that was already removed throws KeyNotFoundException, like a Dictionary lookup of
		// a missing key.
		Assert.Throws<KeyNotFoundException>(() => Cameras.Remove("A"));
		Cameras.ResetCameras();
		Make("orbit", "A", new GameObject("Other"));
		// Only B belongs to the shared owner at this point; the new A has another owner and stays.
		Cameras.ClearAllFromOwner(owner);
		Assert.True(b == null);
		Assert.Equal(new[] { "A" }, Cameras.CameraList.Keys);
	}

	[Fact]
	public void ClearAllDestroysEveryCameraButKeepsTheListenerAndShadowTarget()
	{
		Fresh();
		CameraBase a = Make("follow", "A");
		CameraBase b = Make("staticAt", "B");
		Cameras.shadowTarget = new GameObject("ShadowTarget").transform;
		Cameras.EnableCamera("B");
		AudioListen listen = AudioListen.Instance;
		Cameras.ClearAll();
		Assert.True(a == null && b == null);
		Assert.Empty(Cameras.CameraList);
		Assert.Empty(Cameras.UsableCameraList);
		// The listener and shadow target outlive ClearAll, detached from the destroyed camera so
		// they are not destroyed with it.
		Assert.True(listen != null && listen.transform.parent == null);
		Assert.True(Cameras.shadowTarget != null && Cameras.shadowTarget.parent == null);
	}

	[Fact]
	public void ClearAllFromOwnerRemovesOnlyThatOwnersCameras()
	{
		Fresh();
		GameObject one = new GameObject("One");
		CameraBase a = Make("staticAt", "A", one);
		CameraBase b = Make("rotate", "B", new GameObject("Two"));
		Cameras.shadowTarget = new GameObject("ShadowTarget").transform;
		Cameras.EnableCamera("A");
		// Enabling A parents the shadow target to A's own transform. SetupShadowTarget then moves
		// it under A's CameraTarget child.
		Assert.Same(a.transform, Cameras.shadowTarget.parent);
		Cameras.SetupShadowTarget();
		Assert.Same(a.target, Cameras.shadowTarget.parent);
		// A null owner removes nothing, so a stays until its own owner is cleared on the next
		// line.
		Cameras.ClearAllFromOwner(null);
		Cameras.ClearAllFromOwner(one);
		Assert.True(a == null && b != null);
		Assert.Equal(new[] { "B" }, Cameras.CameraList.Keys);
		Assert.Equal(new[] { "B" }, Cameras.UsableCameraList.Select(c => c.Name));
		Assert.True(Cameras.shadowTarget != null && Cameras.shadowTarget.parent == null);
		// Removing the current camera also detaches the listener and the shadow target.
		Assert.True(AudioListen.Instance.transform.parent == null);
	}

	[Fact]
	public void UsableCameraListAndGetCamerasFilterByPlayerUseAndOwner()
	{
		Fresh();
		GameObject other = new GameObject("Other");
		Make("follow", "A", other, true);
		Make("rotate", "B", other, false);
		Make("orbit", "C", null, true);
		Assert.Equal(new[] { "A", "C" }, Cameras.UsableCameraList.Select(c => c.Name));
		// With true only usable cameras are returned (A); with false every camera of that owner is
		// returned (A and B).
		Assert.Equal(new[] { "A" }, Cameras.GetCameras(other, true));
		Assert.Equal(new[] { "A", "B" }, Cameras.GetCameras(other, false));
		// A second camera named A throws ArgumentException, so names must be unique across the
		// registry.
		Assert.Throws<ArgumentException>(() => Make("mouse", "A"));
	}

	[Fact]
	public void CullingMaskSetsRegisteredCamerasOnly()
	{
		Fresh();
		CameraBase a = Make("follow", "A");
		Cameras.CreateLookAtGroup("Group", owner, truck, 1, 1, 1, true);
		// 1 << 3 is 8. It is applied to the cameras registered at this moment; the group is
		// created first so that setting the mask reaches past it.
		Cameras.CullingMask = 1 << 3;
		CameraBase b = Make("rotate", "B");
		Assert.Equal(1 << 3, a.camera.cullingMask);
		// A camera made after the setting still gets the game mask from Layers, so the mask is not
		// remembered for later cameras.
		Assert.Equal(1 << 14, b.camera.cullingMask);
	}

	[Fact]
	public void SetFollowAndSetBoundsReachEveryFollowCamera()
	{
		Fresh();
		CameraFollow a = (CameraFollow)Make("follow", "A");
		CameraFollow b = (CameraFollow)Make("followFull", "B");
		CameraBase frame = Make("lookFrame", "C");
		Transform other = new GameObject("Other").transform;
		other.position = new Vector3(50, 0, 0);
		BoxCollider box = new GameObject("Box").AddComponent<BoxCollider>();
		box.size = new Vector3(20, 20, 20);
		Cameras.SetFollow(true, other);
		Cameras.SetBounds(box);
		foreach (CameraFollow f in new[] { a, b })
		{
			Assert.Same(other, f.target);
			Assert.True(f.freeRotation);
			Assert.Same(box, f.bounds);
		}
		// The look-frame camera is not a follow camera, so it keeps the truck as its target.
		Assert.Same(truck, frame.target);
		Cameras.EnableCamera("A");
		Engine.Frames(2);
		Assert.True(box.bounds.Contains(a.transform.position));
		// The box is 20 wide around the origin, so x runs from -10 to 10. The target at x = 50
		// pulls the camera to the box's edge, x = 10.
		Assert.Equal(10, a.transform.position.x);
	}

	[Fact]
	public void CreateMouseStandsAtItsPositionLookingAtItsPoint()
	{
		Fresh();
		CameraBase cam = Cameras.CreateMouse("Mouse", owner, 1, 1, new Vector3(0, 3, -5), new Vector3(0, 3, 10), true);
		Near(new Vector3(0, 3, -5), cam.transform.position);
		// Looking from (0, 3, -5) at (0, 3, 10) gives the direction (0, 0, 15), whose normalized
		// form is Vector3.forward.
		Near(Vector3.forward, cam.transform.forward);
	}

	[Fact]
	public void SetLookAtRetargetsPlayerUsableCamerasOnly()
	{
		Fresh();
		CameraBase a = Make("orbit", "A", null, true);
		CameraBase b = Make("orbit", "B", null, false);
		Transform other = new GameObject("Other").transform;
		Cameras.SetLookAtTransform(other);
		Assert.Same(other, a.target);
		// B was made with use false, so the look-at setters skip it and it keeps the truck.
		Assert.Same(truck, b.target);
		Rigidbody body = new GameObject("Body").AddComponent<Rigidbody>();
		Cameras.SetLookAtRigidbody(body);
		// The rigidbody form retargets to the body's transform.
		Assert.Same(body.transform, a.target);
		Assert.Same(truck, b.target);
	}

	[Fact]
	public void ResetCamerasPutsFollowCamerasBackBehindTheirTarget()
	{
		Fresh();
		CameraBase a = Make("followFull", "A");
		truck.position = new Vector3(0, 0, 100);
		Cameras.ResetCameras();
		// The long-form follow camera has distance 8 and height 3. Behind a truck at z = 100
		// facing +z, it goes to (0, 3, 100 - 8) = (0, 3, 92).
		Near(new Vector3(0, 3, 92), a.transform.position);
	}

	[Fact]
	public void ShadowTargetAndShadowFollowTheCurrentCamera()
	{
		Fresh();
		truck.position = new Vector3(0, 0, 40);
		Make("follow", "Chase");
		CameraBase still = Make("staticAt", "Still");
		Cameras.shadowTarget = new GameObject("ShadowTarget").transform;
		Cameras.shadow = new GameObject("Shadow").AddComponent<CharacterShadow>();
		Cameras.shadow.target = Cameras.shadowTarget;
		Cameras.EnableCamera("Chase");
		Assert.Same(truck, Cameras.shadowTarget.parent);
		// With the follow camera current, the shadow target hangs on the truck at (0, 0, 40) and
		// the shadow sits 10 above it at (0, 10, 40).
		Near(new Vector3(0, 10, 40), Cameras.shadow.transform.position);
		Cameras.EnableCamera("Still");
		Assert.Same(still.transform, Cameras.shadowTarget.parent);
		Near(new Vector3(0, 0, 5.05f), Cameras.shadowTarget.localPosition);
		// The static camera is at (1, 2, 3), and the target 5.05 ahead of it is at (1, 2, 8.05).
		// The shadow is again 10 higher, at (1, 12, 8.05).
		Near(new Vector3(1, 12, 8.05f), Cameras.shadow.transform.position);
		still.transform.position = new Vector3(4, 2, 3);
		Engine.Frame();
		// One frame later the shadow follows the moved camera: the target is now at (4, 2, 8.05)
		// and the shadow 10 above it.
		Near(new Vector3(4, 12, 8.05f), Cameras.shadow.transform.position);
	}

	[Fact]
	public void ManualUpdateTurnsTheShadowTargetWithTheCamerasYawOnly()
	{
		Fresh();
		CameraBase cam = Make("staticAt", "Still");
		Cameras.shadowTarget = new GameObject("ShadowTarget").transform;
		Cameras.EnableCamera("Still");
		cam.transform.rotation = Quaternion.Euler(30, 45, 10);
		Cameras.ManualUpdate();
		// Of the camera's pitch 30, yaw 45 and roll 10, the shadow target takes only the yaw.
		Near(new Vector3(0, 45, 0), Cameras.shadowTarget.rotation.eulerAngles);
	}

	[Fact]
	public void AddEffectsAddsOneAntiAliasAndRemoveEffectsTakesItOff()
	{
		Fresh();
		CameraBase cam = Make("follow", "A");
		Cameras.AddEffects(cam);
		Cameras.AddEffects(cam);
		// A second AddEffects adds nothing, so exactly one anti-alias component is on the camera.
		Assert.Single(cam.GetComponents<PostProcessAntiAlias>());
		Cameras.RemoveEffects(cam);
		// Removing when none is left does not throw.
		Cameras.RemoveEffects(cam);
		Assert.Empty(cam.GetComponents<PostProcessAntiAlias>());
	}
}
