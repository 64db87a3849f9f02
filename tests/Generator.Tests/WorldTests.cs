/*
 * Tests for a zone component that gathers the props lying inside its box at setup, wakes them when
 * a truck enters and freezes them again after it leaves. They also cover the collision-pairing,
 * freeze-snapshot, damage-queue, mesh-dent and damage-info helpers around it. Zone and Wall build
 * their scenes from plain game objects. Each test starts with Engine.Reset, then drives behaviour
 * by sending trigger messages and running simulated time. The damage-queue tests create the
 * manager component before calling DamageTargetManager's static Initialise, AddDamage and
 * Deinitialise.
 */
using System;
using GameEntities;
using UnityEngine;
using Xunit;

public class WorldTests
{
	// The far prop comes first, so the props inside are collected after one outside.
	static Quadrant Zone(out Rigidbody inside, out Collider[] parts)
	{
		GameObject props = new GameObject("Props");
		GameObject far = new GameObject("Far");
		far.transform.parent = props.transform;
		// The zone is a default unit box scaled by 10, so it reaches 5 units each way from the
		// origin: x = 50 lies outside it, while (1, 0, 1) lies inside.
		far.transform.position = new Vector3(50, 0, 0);
		far.AddComponent<Rigidbody>();
		far.AddComponent<BoxCollider>();
		GameObject prop = new GameObject("Prop");
		prop.transform.parent = props.transform;
		prop.transform.position = new Vector3(1, 0, 1);
		prop.AddComponent<ObjectPlacement>();
		inside = prop.AddComponent<Rigidbody>();
		GameObject part = new GameObject("Part");
		part.transform.parent = prop.transform;
		// With no rotation or scale above it, this child sits at world (1, 1, 1), which is the
		// snapshot position the first test expects at index 1.
		part.transform.localPosition = Vector3.up;
		part.AddComponent<Breakable>();
		// The prop's own collider comes first and the child's second, and the first test expects
		// placementSetup in exactly this order.
		parts = new Collider[] { prop.AddComponent<BoxCollider>(), part.AddComponent<BoxCollider>() };
		GameObject zone = new GameObject("Zone");
		zone.transform.localScale = Vector3.one * 10;
		zone.AddComponent<BoxCollider>();
		Quadrant quadrant = zone.AddComponent<Quadrant>();
		// Init gets the props' parent and is expected to keep only the prop inside the zone's box,
		// together with its child part.
		quadrant.Init(props.transform);
		return quadrant;
	}

	static DamageTarget Wall()
	{
		Mesh mesh = new Mesh();
		// Vertices at x = 0, 0.5 and 3 give the dent tests one point at the hit, one near it and
		// one far from it.
		mesh.vertices = new[] { Vector3.zero, new Vector3(0.5f, 0, 0), new Vector3(3, 0, 0) };
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<MeshFilter>().mesh = mesh;
		return wall.AddComponent<DamageTarget>();
	}

	[Fact]
	public void InitKeepsThePropsInsideTheZoneWithTheirSnapshots()
	{
		Engine.Reset();
		Rigidbody inside;
		Collider[] parts;
		Quadrant quadrant = Zone(out inside, out parts);
		// placementSetup holds one entry per collider of the adopted prop, and every entry points
		// at the same rigidbody.
		Assert.Equal(parts, Array.ConvertAll(quadrant.placementSetup, s => s.collider));
		Assert.All(quadrant.placementSetup, s => Assert.Same(inside, s.placement.rigidbody));
		ObjectPlacement placement = inside.GetComponent<ObjectPlacement>();
		Assert.True(placement.allowReset);
		// Two transforms are snapshotted, the prop and its child, so index 1 is the child.
		Assert.Equal(2, placement.transformCount);
		Assert.Equal(new Vector3(1, 1, 1), placement.originalPosition[1]);
		Assert.Single(placement.originalBreakable);
		// Init also turns the zone's own box into a trigger and moves it to the TransparentFX
		// layer.
		Assert.True(quadrant.collider.isTrigger);
		Assert.Equal(LayerMask.NameToLayer("TransparentFX"), quadrant.gameObject.layer);
	}

	[Fact]
	public void TruckWakesThePropsAndLeavingFreezesThemOnceAsleep()
	{
		Engine.Reset();
		// Clears delayed calls queued under the "Quadrant" key, so none left over from before
		// fires during this test's timed runs.
		Delayed.RemoveAll("Quadrant");
		UiScene.Machine(null);
		Rigidbody inside;
		Collider[] parts;
		Quadrant quadrant = Zone(out inside, out parts);
		// Initialise registers each collider of the kept prop against its placement, and GetLink
		// then finds that placement from the child's collider.
		quadrant.Initialise(EventInfoType.Drag);
		Placement linked;
		Assert.True(Quadrant.GetLink(parts[1], out linked) && linked.rigidbody == inside);
		quadrant.gameObject.SetActive(true);
		// The truck is a bare collider on layer 14, delivered to the zone through trigger messages
		// rather than through physics.
		Collider truck = new GameObject("Truck") { layer = 14 }.AddComponent<BoxCollider>();
		// The prop starts frozen, with a kinematic body and a disabled part collider, so the enter
		// message has something to undo.
		inside.isKinematic = true;
		parts[1].enabled = false;
		quadrant.gameObject.SendMessage("OnTriggerEnter", truck);
		Assert.False(inside.isKinematic);
		Assert.True(parts[1].enabled);

		quadrant.gameObject.SendMessage("OnTriggerExit", truck);
		// 3.1 seconds after the exit the body is still awake, so the prop is expected to stay
		// live.
		Engine.Run(3.1f);
		Assert.False(inside.isKinematic);
		// Once the body sleeps, the next 3 seconds end in a freeze: the body is kinematic again
		// and both colliders are off.
		inside.Sleep();
		Engine.Run(3f);
		Assert.True(inside.isKinematic);
		Assert.False(parts[0].enabled || parts[1].enabled);

		quadrant.gameObject.SendMessage("OnTriggerEnter", truck);
		Assert.False(inside.isKinematic);
		// After a fresh enter and exit, the freeze is expected at once, without another timed
		// wait.
		quadrant.gameObject.SendMessage("OnTriggerExit", truck);
		Assert.True(inside.isKinematic);
	}

	[Fact]
	public void PropsOnLayers24To26AreAdoptedAndDropped()
	{
		Engine.Reset();
		// This bare zone gets no Init call, so adoption here rests only on the link registry and
		// the collider's layer.
		Quadrant quadrant = new GameObject("Zone").AddComponent<Quadrant>();
		Collider linked = new GameObject("Linked") { layer = 25 }.AddComponent<BoxCollider>();
		Collider unlinked = new GameObject("Unlinked") { layer = 24 }.AddComponent<BoxCollider>();
		// Only the layer-25 collider is registered; the layer-24 one has no link and is expected
		// to be ignored when it enters.
		Quadrant.AddLink(linked, new Placement());
		quadrant.gameObject.SendMessage("OnTriggerEnter", linked);
		quadrant.gameObject.SendMessage("OnTriggerEnter", unlinked);
		Assert.True(quadrant.placementDict.Contains(linked));
		Assert.False(quadrant.placementDict.Contains(unlinked));
		quadrant.gameObject.SendMessage("OnTriggerExit", linked);
		Assert.False(quadrant.placementDict.Contains(linked));
	}

	[Fact]
	public void IgnoreCollisionsPairsEnabledCollidersOnly()
	{
		Engine.Reset();
		Func<Collider> make = () => new GameObject("Collider").AddComponent<BoxCollider>();
		Collider a = make(), off = make(), b = make(), c = make();
		// The disabled collider is expected to be skipped, so no pair that includes it is ignored.
		off.enabled = false;
		PhysicsHelper.IgnoreCollisions(new[] { a, off }, new[] { b, c }, true);
		Assert.True(Physics.GetIgnoreCollision(a, b) && Physics.GetIgnoreCollision(a, c));
		Assert.False(Physics.GetIgnoreCollision(off, b));
		// Passing false undoes the earlier pairing.
		PhysicsHelper.IgnoreCollisions(new[] { a }, new[] { b }, false);
		Assert.False(Physics.GetIgnoreCollision(a, b));
	}

	[Fact]
	public void FreezerKeepsTheStateFromBeforeTheFreeze()
	{
		Engine.Reset();
		Rigidbody body = new GameObject("Body").AddComponent<Rigidbody>();
		body.velocity = Vector3.up;
		body.angularVelocity = Vector3.right;
		ParticleEmitter emitter = body.gameObject.AddComponent<ParticleEmitter>();
		emitter.particles = new Particle[4];
		// Both freezer objects copy the state at construction, so the changes made after them are
		// expected not to show through.
		FreezerRigidbody frozenBody = new FreezerRigidbody(body);
		FreezerParticleEmitter frozenEmitter = new FreezerParticleEmitter(emitter);
		body.velocity = Vector3.zero;
		body.isKinematic = true;
		emitter.emit = false;
		Assert.Equal(Vector3.up, frozenBody.velocity);
		Assert.Equal(Vector3.right, frozenBody.angularVelocity);
		Assert.False(frozenBody.isKinematic);
		Assert.True(frozenEmitter.emit);
		// There is one velocity slot per particle, which is 4 here.
		Assert.Equal(4, frozenEmitter.particleVelocity.Length);
	}

	[Fact]
	public void QueuedDamagesDeformOneAtATime()
	{
		Engine.Reset();
		DamageTargetManager manager = new GameObject("Damage").AddComponent<DamageTargetManager>();
		DamageTarget wall = Wall();
		wall.radius = 100f;
		DamageTargetManager.Initialise(true);
		// After four damages on one target the queue holds three, so one is taken up at once.
		for (int i = 0; i < 4; i++)
			DamageTargetManager.AddDamage(wall, new[] { Vector3.zero }, Vector3.forward, 1f, Vector3.back, Vector3.zero, false, false);
		Assert.Equal(3, manager.damageQueue.Count);
		// Each later run moves one queued damage onto the wall, which reports damageRunning while
		// it deforms.
		Engine.Run(0.2f);
		Assert.True(wall.damageRunning);
		Assert.Equal(2, manager.damageQueue.Count);
		Engine.Run(0.15f);
		Assert.Equal(1, manager.damageQueue.Count);
		Engine.Run(1f);
		Assert.False(manager.hasTargets);
		// The expected z is the sum of three terms, each 0.99 times the one before: 1, 0.99 and
		// 0.9801.
		Assert.Equal(1f + 0.99f + 0.9801f, wall.GetComponent<MeshFilter>().mesh.vertices[0].z, 4);
		DamageTargetManager.AddDamage(wall, new[] { Vector3.zero }, Vector3.forward, 1f, Vector3.back, Vector3.zero, false, false);
		// Calling Deinitialise and then Initialise is expected to drop the damage added just
		// before, so the next frame finds no targets.
		DamageTargetManager.Deinitialise();
		DamageTargetManager.Initialise(true);
		Engine.Frame();
		Assert.False(manager.hasTargets);
	}

	[Fact]
	public void AddUpdateRegistersACallbackOnce()
	{
		Engine.Reset();
		new GameObject("Damage").AddComponent<DamageTargetManager>();
		int calls = 0;
		// The same delegate registered twice is expected to run only once per frame, giving 2
		// calls over 2 frames.
		DamageTargetManager.OnUpdate count = () => calls++;
		DamageTargetManager.AddUpdate(count);
		DamageTargetManager.AddUpdate(count);
		Engine.Frames(2);
		Assert.Equal(2, calls);
	}

	[Theory]
	[InlineData(false, 2f)]
	[InlineData(true, -2f)]
	public void DamageDentsTheMeshAroundTheHitAlongTheDirection(bool reverse, float dent)
	{
		Engine.Reset();
		DamageTarget wall = Wall();
		wall.transform.position = new Vector3(10, 0, 0);
		// The wall is moved before PrepareAll, and the hit is then placed at its world origin, so
		// vertex 0 lies at the hit.
		DamageTarget.PrepareAll();
		wall.position = new[] { new Vector3(10, 0, 0) };
		wall.direction = Vector3.forward * 5;
		wall.power = 2f;
		wall.reverse = reverse;
		wall.bypassAnimation = true;
		// bypassAnimation makes the deform finish within this call, so damageRunning is already
		// false afterwards.
		wall.CoroutineDeformMesh();
		Assert.False(wall.damageRunning);
		Vector3[] vertices = wall.GetComponent<MeshFilter>().mesh.vertices;
		// The dent depth equals power, 2, not the direction's length of 5, and reverse flips it to
		// -2. Half that depth is expected 0.5 units away, and none at 3 units.
		Assert.Equal(new Vector3(0, 0, dent), vertices[0]);
		Assert.Equal(new Vector3(0.5f, 0, dent / 2), vertices[1]);
		Assert.Equal(new Vector3(3, 0, 0), vertices[2]);
	}

	[Fact]
	public void DamageInfoCacheHoldsOneInfoPerObjectUntilCleared()
	{
		Engine.Reset();
		DamageInfoCache.Clear();
		DamageInfo info = new DamageInfo();
		DamageInfoCache.AddInfo(7, info);
		Assert.Same(info, DamageInfoCache.GetInfo(7));
		Assert.Null(DamageInfoCache.GetInfo(8));
		// A second add under key 7 throws instead of replacing the first info.
		Assert.Throws<ArgumentException>(() => DamageInfoCache.AddInfo(7, new DamageInfo()));
		DamageInfoCache.Clear();
		Assert.Null(DamageInfoCache.GetInfo(7));
	}
}
