// Stand-in for Unity's physics components (no simulation runs): colliders that keep their shape and
// report world-space bounds (empty while the object is inactive, as in Unity), a Rigidbody that keeps
// its state, and Physics.IgnoreCollision recorded per pair so it can be read back with GetIgnoreCollision.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.zero; } }

		// The world-space box around the shape: centre moved by the transform, size scaled and rotated.
		public Bounds bounds {
			get {
				if (!gameObject.activeInHierarchy) return new Bounds(Vector3.zero, Vector3.zero);
				Transform t = transform;
				Vector3 extents = Vector3.Scale(LocalSize, t.lossyScale) * 0.5F;
				Quaternion rotation = t.rotation;
				Vector3 ax = rotation * new Vector3(extents.x, 0F, 0F);
				Vector3 ay = rotation * new Vector3(0F, extents.y, 0F);
				Vector3 az = rotation * new Vector3(0F, 0F, extents.z);
				Vector3 world = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(t.TransformPoint(LocalCenter), world * 2F);
			}
		}

		// The point of the world-space box nearest to position (position itself when inside).
		public Vector3 ClosestPointOnBounds(Vector3 position) {
			Bounds box = bounds;
			Vector3 lo = box.min, hi = box.max;
			return new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class MeshCollider : Collider {
		public Mesh sharedMesh;

		internal override Vector3 LocalCenter { get { return sharedMesh != null ? sharedMesh.bounds.center : Vector3.zero; } }
		internal override Vector3 LocalSize { get { return sharedMesh != null ? sharedMesh.bounds.size : Vector3.zero; } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		bool sleeping;

		public bool IsSleeping() { return sleeping; }
		public void Sleep() { sleeping = true; }
	}

	public static class Physics {
		static readonly HashSet<KeyValuePair<int, int>> ignored = new HashSet<KeyValuePair<int, int>>();

		internal static void Reset() {
			ignored.Clear();
		}

		static KeyValuePair<int, int> Pair(Collider a, Collider b) {
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? new KeyValuePair<int, int>(x, y) : new KeyValuePair<int, int>(y, x);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) {
			if (ignore) ignored.Add(Pair(collider1, collider2));
			else ignored.Remove(Pair(collider1, collider2));
		}

		public static bool GetIgnoreCollision(Collider collider1, Collider collider2) {
			return ignored.Contains(Pair(collider1, collider2));
		}
	}
}
