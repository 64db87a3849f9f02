// Stand-in for Unity's Object.Instantiate copying: a GameObject hierarchy (or a Component's) is copied with its
// components' field values, and references to objects inside the copied hierarchy are pointed at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	static class Cloner {
		internal static Object Clone(Object original) {
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceRoot = original is Component ? ((Component)original).owner : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject rootCopy = CopyTree(sourceRoot, null, map);
			rootCopy.name = sourceRoot.name + "(Clone)";
			rootCopy.transform.localPosition = sourceRoot.transform.position;
			rootCopy.transform.localRotation = sourceRoot.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			Engine.AwakeTree(rootCopy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeFlag = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component component in source.components)
				if (!(component is Transform)) map[component] = copy.Attach(component.GetType());
			foreach (Transform child in source.transform.children) CopyTree(child.owner, copy.transform, map);
			return copy;
		}

		// Every field of the component's own types, but none marked [NonSerialized] (Unity does not copy those).
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map) {
			// Private fields without [SerializeField], and values of types Unity does not
			// serialize such as dictionaries, are copied as well; Unity copies only the fields it
			// serializes and leaves the rest at the values the new instance starts with.
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				if (t != typeof(MonoBehaviour))
					foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (!field.IsNotSerialized) field.SetValue(copy, CopyValue(field.GetValue(source), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			Object reference = value as Object;
			Object mapped;
			if ((object)reference != null) return map.TryGetValue(reference, out mapped) ? mapped : reference;
			if (value is Array) {
				Array copy = (Array)((Array)value).Clone();
				if (copy.Rank == 1)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value is IDictionary && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
				return Activator.CreateInstance(value.GetType(), value);
			return value;
		}
	}
}
