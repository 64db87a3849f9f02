// Stand-in for Unity's UnityEngine.GameObject: a scene object holding a Transform and components, with active state,
// layer, tag, component lookups, Find by name or path and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool activeFlag = true;
		Transform ownTransform;

		/// <summary>
		/// Any int is kept here, while Unity rejects a layer outside 0 to 31.
		/// </summary>
		public int layer;
		/// <summary>
		/// Any string is kept here; Unity throws when the tag is not defined in its tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		// An asset (a loaded prefab) is kept out of the scene and its components never wake.
		internal GameObject(string name, bool isAsset) {
			this.name = name;
			this.isAsset = isAsset;
			if (!isAsset) Engine.scene.Add(this);
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy {
			get { return activeFlag && (ownTransform.parentTransform == null || ownTransform.parentTransform.owner.activeInHierarchy); }
		}

		/// <summary>
		/// Activation here sends no OnEnable or OnDisable, which Unity sends to the enabled
		/// behaviours of objects whose active state changes.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeFlag = value;
			Engine.ActiveChanged(this, was);
		}

		public void SetActiveRecursively(bool state) {
			bool was = activeInHierarchy;
			SetActiveTree(this, state);
			Engine.ActiveChanged(this, was);
		}

		static void SetActiveTree(GameObject go, bool state) {
			go.activeFlag = state;
			foreach (Transform child in go.ownTransform.children) SetActiveTree(child.owner, state);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public Component GetComponent(Type type) {
			foreach (Component component in components)
				if (type.IsInstanceOfType(component)) return component;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component component in components)
				if (component is T) found.Add((T)(object)component);
			return found.ToArray();
		}

		public Component GetComponentInChildren(Type type) {
			if (!activeInHierarchy) return null;
			Component own = GetComponent(type);
			if (own != null) return own;
			foreach (Transform child in ownTransform.children) {
				Component found = child.owner.GetComponentInChildren(type);
				if (found != null) return found;
			}
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found) {
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component component in go.components)
				if (component is T) found.Add((T)(object)component);
			foreach (Transform child in go.ownTransform.children) CollectInChildren(child.owner, includeInactive, found);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) {
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
			Component component = Attach(componentType);
			if (!isAsset && activeInHierarchy) Engine.Awake(component);
			return component;
		}

		internal Component Attach(Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.owner = this;
			components.Add(component);
			if (component is MonoBehaviour && !isAsset) Engine.behaviours.Add((MonoBehaviour)component);
			return component;
		}

		public static GameObject Find(string name) {
			bool fromRoot = name.StartsWith("/");
			string[] path = (fromRoot ? name.Substring(1) : name).Split('/');
			foreach (GameObject go in Engine.scene)
				if (!go.destroyed && go.activeInHierarchy && MatchesPath(go.ownTransform, path, path.Length - 1, fromRoot)) return go;
			return null;
		}

		static bool MatchesPath(Transform t, string[] path, int index, bool fromRoot) {
			if (t.owner.name != path[index]) return false;
			if (index == 0) return !fromRoot || t.parentTransform == null;
			return t.parentTransform != null && MatchesPath(t.parentTransform, path, index - 1, fromRoot);
		}

		public void SendMessage(string methodName, object value) {
			bool received = false;
			if (activeInHierarchy)
				foreach (Component component in components.ToArray())
					if (component is MonoBehaviour && Engine.Send(component, methodName, value)) received = true;
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow() {
			if (destroyed) return;
			foreach (Transform child in ownTransform.children.ToArray()) child.owner.DestroyNow();
			for (int i = components.Count - 1; i >= 0; i--) components[i].DestroyNow();
			if (ownTransform.parentTransform != null) ownTransform.parentTransform.children.Remove(ownTransform);
			Engine.scene.Remove(this);
			destroyed = true;
		}
	}
}
