// Stand-in for Unity's UnityEngine.Object: the base of every engine object, with Unity's null semantics (a destroyed
// Object compares equal to null and tests false), Instantiate, Destroy and the FindObjectOfType lookups over the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int nextInstanceId;
		readonly int instanceId = ++nextInstanceId;
		string objectName = "";
		internal bool destroyed;

		public string name {
			// A destroyed object still gives its name here; Unity throws a
			// MissingReferenceException.
			get {
				Component component = this as Component;
				return component != null && component.owner != null ? component.owner.name : objectName;
			}
			set {
				Component component = this as Component;
				if (component != null && component.owner != null) component.owner.name = value;
				else objectName = value;
			}
		}

		public int GetInstanceID() { return instanceId; }

		internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object x, Object y) {
			if ((object)x == null) return IsNull(y);
			if ((object)y == null) return IsNull(x);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other) {
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return instanceId; }

		public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original); }

		public static void Destroy(Object obj) { Destroy(obj, 0F); }

		public static void Destroy(Object obj, float t) {
			if (IsNull(obj)) return;
			Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		public static void DestroyImmediate(Object obj) {
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}

		internal virtual void DestroyNow() {
			if (destroyed) return;
			Engine.Send(this, "OnDestroy");
			destroyed = true;
		}

		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.scene) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component component in go.components)
					if (type.IsInstanceOfType(component)) found.Add(component);
			}
			foreach (ScriptableObject so in Engine.scriptableObjects)
				if (!so.destroyed && type.IsInstanceOfType(so)) found.Add(so);
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}
}
