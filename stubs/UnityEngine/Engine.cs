// Stand-in for the Unity player itself (no Unity type has this name): the one global scene and the frame loop the
// host's part drives (Reset, Frame, Frames, Run), message dispatch by name, Invoke scheduling, coroutines and the
// destroy queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static float DeltaTime = 1F / 60F;
		const float FixedDeltaTime = 0.02F;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<(Vector3 start, Vector3 dir, Color color)> Rays = new List<(Vector3 start, Vector3 dir, Color color)>();

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<ScriptableObject> scriptableObjects = new List<ScriptableObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();

		internal class Invocation {
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal double due;
			internal readonly float repeat;

			internal Invocation(MonoBehaviour owner, string method, float time, float repeat) {
				this.owner = owner;
				this.method = method;
				due = Time.now + time;
				this.repeat = repeat;
			}
		}

		public static void Reset() {
			File.Delete(PlayerPrefs.defaultFile);
			Reset(PlayerPrefs.defaultFile);
		}

		public static void Reset(string prefsFile) {
			foreach (GameObject go in scene) {
				go.destroyed = true;
				foreach (Component component in go.components) component.destroyed = true;
			}
			foreach (ScriptableObject so in scriptableObjects) so.destroyed = true;
			scene.Clear();
			scriptableObjects.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			Log.Clear();
			Rays.Clear();
			DeltaTime = 1F / 60F;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Bind(prefsFile);
			Application.Reset();
			Screen.Reset();
			QualitySettings.Reset();
			GUI.Reset();
			Physics.Reset();
			Resources.cache.Clear();
		}

		public static void Frames(int n) {
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Run(float seconds) {
			double end = Time.unscaledNow + seconds - 1e-6;
			while (Time.unscaledNow < end) Frame();
		}

		public static void Frame() {
			Time.Advance(DeltaTime);
			Rays.Clear();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.awoken && Runs(b)) {
					b.started = true;
					Send(b, "Start");
				}
			while (Time.fixedNow + FixedDeltaTime <= Time.now + 1e-9) {
				Time.fixedNow += FixedDeltaTime;
				Broadcast("FixedUpdate");
			}
			Broadcast("Update");
			foreach (Invocation invocation in invokes.ToArray())
				while (invokes.Contains(invocation) && invocation.due <= Time.now) {
					if (invocation.repeat < 0F) invokes.Remove(invocation);
					Call(invocation.owner, invocation.method);
					if (invocation.repeat <= 0F) break;
					invocation.due += invocation.repeat;
				}
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.lastStep < Time.frames
					&& (c.waitingFor != null ? c.waitingFor.done : Time.now >= c.resumeAt)) Step(c);
			Broadcast("LateUpdate");
			// OnGUI is sent once a frame here; Unity calls it at least twice a frame, once for
			// each GUI event such as layout and repaint.
			Broadcast("OnGUI");
			foreach (KeyValuePair<Object, double> entry in destroyQueue.ToArray())
				if (entry.Value <= Time.now + 1e-9) {
					destroyQueue.Remove(entry);
					entry.Key.DestroyNow();
				}
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.owner.activeInHierarchy; }

		static void Broadcast(string message) {
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Runs(b)) Send(b, message);
		}

		internal static void Awake(Component component) {
			if (component.awoken) return;
			component.awoken = true;
			if (component is MonoBehaviour) Send(component, "Awake");
		}

		internal static void ActiveChanged(GameObject go, bool wasActive) {
			if (go.isAsset || go.activeInHierarchy == wasActive) return;
			if (wasActive) coroutines.RemoveAll(c => c.owner.owner.transform.IsChildOf(go.transform));
			else AwakeTree(go);
		}

		internal static void AwakeTree(GameObject go) {
			if (!go.activeInHierarchy) return;
			foreach (Component component in go.components.ToArray())
				if (!component.destroyed) Awake(component);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.owner);
		}

		internal static void Forget(Component component) {
			MonoBehaviour b = component as MonoBehaviour;
			if (b == null) return;
			behaviours.Remove(b);
			invokes.RemoveAll(i => i.owner == b);
			coroutines.RemoveAll(c => c.owner == b);
		}

		// Messages: found by name at any access level, the most-derived declaration winning; a one-parameter form takes the value.
		// The forms without and with the parameter, or null when the type has neither.
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] FindMethod(Type type, string name) {
			MethodInfo[] found;
			if (methods.TryGetValue((type, name), out found)) return found;
			found = new MethodInfo[2];
			for (Type t = type; t != null && t != typeof(Object) && found[0] == null && found[1] == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && m.GetParameters().Length < 2) found[m.GetParameters().Length] = m;
			if (found[0] == null && found[1] == null) found = null;
			methods[(type, name)] = found;
			return found;
		}

		internal static bool Send(object target, string message) { return Send(target, message, null); }

		internal static bool Send(object target, string message, object value) {
			MethodInfo[] found = FindMethod(target.GetType(), message);
			if (found == null) return false;
			object result = Invoke(target, found, value);
			if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			return true;
		}

		static void Call(MonoBehaviour target, string methodName) {
			MethodInfo[] found = FindMethod(target.GetType(), methodName);
			if (found == null) {
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Invoke(target, found, null);
		}

		static object Invoke(object target, MethodInfo[] found, object value) {
			try {
				if (found[1] != null && (value != null || found[0] == null)) return found[1].Invoke(target, new object[] { value });
				return found[0].Invoke(target, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) return null;
			if (!owner.owner.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c) {
			c.lastStep = Time.frames;
			c.resumeAt = 0;
			c.waitingFor = null;
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more) {
				c.done = true;
				coroutines.Remove(c);
				foreach (Coroutine waiting in coroutines.ToArray())
					if (waiting.waitingFor == c && coroutines.Contains(waiting)) Step(waiting);
				return;
			}
			object yielded = c.routine.Current;
			if (yielded is WaitForSeconds) c.resumeAt = Time.now + ((WaitForSeconds)yielded).seconds;
			else if (yielded is Coroutine) c.waitingFor = (Coroutine)yielded;
			else if (yielded is IEnumerator) c.waitingFor = StartCoroutine(c.owner, (IEnumerator)yielded);
		}
	}
}
