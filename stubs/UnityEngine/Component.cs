// Stand-in for Unity's UnityEngine.Component and Behaviour: what is attached to a GameObject, with Unity 4's shortcut
// properties and the lookups passed through to its GameObject; Behaviour adds the enabled switch.
using System;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

		internal bool awoken;

		internal override void DestroyNow() {
			if (destroyed) return;
			// Only OnDestroy is sent here; Unity sends OnDisable first.
			if (awoken && this is MonoBehaviour) Engine.Send(this, "OnDestroy");
			if (owner != null) owner.components.Remove(this);
			Engine.Forget(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: setting it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}
}
