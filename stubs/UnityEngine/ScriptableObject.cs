// Stand-in for Unity's UnityEngine.ScriptableObject: a data object outside the scene's GameObjects, made by CreateInstance.
using System;

namespace UnityEngine {
	public class ScriptableObject : Object {
		public static ScriptableObject CreateInstance(Type type) {
			ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.scriptableObjects.Add(instance);
			Engine.Send(instance, "Awake");
			return instance;
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
