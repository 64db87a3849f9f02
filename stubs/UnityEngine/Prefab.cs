// Stand-in for Unity's prefab assets: reads a prefab file (JSON: the object tree, its components by type name and their
// serialized fields, references to objects of the same prefab by path) into a GameObject kept out of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	static class Prefab {
		internal static GameObject Load(string file) {
			JsonDocumentOptions options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file), options)) {
				List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
				GameObject root = Build(document.RootElement, null, fields);
				foreach (KeyValuePair<Component, JsonElement> entry in fields) SetMembers(entry.Key, entry.Value, root);
				return root;
			}
		}

		static GameObject Build(JsonElement data, Transform parent, List<KeyValuePair<Component, JsonElement>> fields) {
			JsonElement value;
			GameObject go = new GameObject(data.TryGetProperty("name", out value) ? value.GetString() : "GameObject", true);
			if (parent != null) go.transform.SetParent(parent, false);
			if (data.TryGetProperty("active", out value)) go.activeFlag = value.GetBoolean();
			if (data.TryGetProperty("layer", out value)) go.layer = value.GetInt32();
			if (data.TryGetProperty("tag", out value)) go.tag = value.GetString();
			if (data.TryGetProperty("position", out value)) go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3), null);
			if (data.TryGetProperty("rotation", out value)) go.transform.localRotation = (Quaternion)Convert(value, typeof(Quaternion), null);
			if (data.TryGetProperty("scale", out value)) go.transform.localScale = (Vector3)Convert(value, typeof(Vector3), null);
			if (data.TryGetProperty("components", out value))
				foreach (JsonElement entry in value.EnumerateArray()) {
					string typeName = entry.GetProperty("type").GetString();
					Type type = FindType(typeName);
					if (type == null) throw new InvalidDataException("Prefab component type not found: " + typeName);
					Component component = type == typeof(Transform) ? go.transform : go.Attach(type);
					JsonElement member;
					if (entry.TryGetProperty("enabled", out member)) SetMember(component, "enabled", member, null);
					if (entry.TryGetProperty("fields", out member)) fields.Add(new KeyValuePair<Component, JsonElement>(component, member));
				}
			if (data.TryGetProperty("children", out value))
				foreach (JsonElement child in value.EnumerateArray()) Build(child, go.transform, fields);
			return go;
		}

		static Type FindType(string name) {
			Type type = typeof(Object).Assembly.GetType("UnityEngine." + name);
			if (type != null) return type;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				type = assembly.GetType(name);
				if (type != null) return type;
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				foreach (AssemblyName reference in assembly.GetReferencedAssemblies()) {
					type = Assembly.Load(reference).GetType(name);
					if (type != null) return type;
				}
			return null;
		}

		static void SetMembers(object target, JsonElement members, GameObject root) {
			foreach (JsonProperty member in members.EnumerateObject()) SetMember(target, member.Name, member.Value, root);
		}

		static void SetMember(object target, string name, JsonElement value, GameObject root) {
			FieldInfo field = null;
			for (Type t = target.GetType(); t != null && field == null; t = t.BaseType)
				field = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (field != null) {
				field.SetValue(target, Convert(value, field.FieldType, root));
				return;
			}
			// A writable property is used when no field has the name, whereas Unity's serializer
			// fills fields only.
			PropertyInfo property = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (property == null || !property.CanWrite) throw new InvalidDataException("Prefab field not found: " + target.GetType().Name + "." + name);
			property.SetValue(target, Convert(value, property.PropertyType, root));
		}

		static object Convert(JsonElement value, Type type, GameObject root) {
			JsonElement path;
			if (value.ValueKind == JsonValueKind.Null) return null;
			if (value.ValueKind == JsonValueKind.Object && value.TryGetProperty("ref", out path)) {
				Transform found = path.GetString() == "" ? root.transform : root.transform.Find(path.GetString());
				if (found == null) throw new InvalidDataException("Prefab reference not found: " + path.GetString());
				// If that object has more than one component of the referenced type, the first one
				// found is used, whereas a Unity prefab reference points at one particular
				// component.
				return type.IsAssignableFrom(typeof(GameObject)) ? (object)found.owner : found.owner.GetComponent(type);
			}
			if (type == typeof(string)) return value.GetString();
			if (type == typeof(bool)) return value.GetBoolean();
			if (type.IsEnum) return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt64());
			if (type.IsPrimitive) return System.Convert.ChangeType(value.GetDouble(), type, CultureInfo.InvariantCulture);
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Quaternion) || type == typeof(Color) || type == typeof(Rect)) {
				List<float> n = new List<float>();
				foreach (JsonElement number in value.EnumerateArray()) n.Add(number.GetSingle());
				if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
				if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
				if (type == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
				if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Count > 3 ? n[3] : 1F);
				return new Rect(n[0], n[1], n[2], n[3]);
			}
			if (type.IsArray) {
				Array array = Array.CreateInstance(type.GetElementType(), value.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in value.EnumerateArray()) array.SetValue(Convert(item, type.GetElementType(), root), i++);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in value.EnumerateArray()) list.Add(Convert(item, type.GetGenericArguments()[0], root));
				return list;
			}
			object nested = Activator.CreateInstance(type, true);
			SetMembers(nested, value, root);
			return nested;
		}
	}
}
