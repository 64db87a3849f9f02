/*
 * Declares a flags enum for ignoring members and a struct describing one mapped member.
 */
using System;
using System.Reflection;

namespace LitJson
{
	/// <summary>
	/// As flags, Serializing and Deserializing combine to 3, meaning both.
	/// </summary>
	[Flags]
	public enum JsonIgnoreWhen
	{
		Never         = 0,
		Serializing   = 1,
		Deserializing = 2
	}

	internal struct PropertyMetadata
	{
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
		public JsonIgnoreWhen Ignore;
	}
}
