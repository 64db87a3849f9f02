// Stand-in for Algorithmia (Solutions Design's data-structures library): MultiValueDictionary, a dictionary that
// keeps a set of values per key, and ArgumentVerifier's null check.
using System;
using System.Collections.Generic;

namespace SD.Tools.Algorithmia.GeneralDataStructures
{
	public class MultiValueDictionary<TKey, TValue> : Dictionary<TKey, HashSet<TValue>>
	{
		/// <summary>
		/// Adds the value to the key's set (a value already there is kept once), making the set if the key is new.
		/// </summary>
		public void Add(TKey key, TValue value)
		{
			HashSet<TValue> values;
			if (!TryGetValue(key, out values))
			{
				values = new HashSet<TValue>();
				base.Add(key, values);
			}
			values.Add(value);
		}

		/// <summary>
		/// The key's set; for a key that is not there, an empty set when returnEmptySet is true, else null.
		/// </summary>
		public HashSet<TValue> GetValues(TKey key, bool returnEmptySet)
		{
			HashSet<TValue> values;
			if (!TryGetValue(key, out values) && returnEmptySet)
				values = new HashSet<TValue>();
			return values;
		}
	}
}

namespace SD.Tools.Algorithmia.UtilityClasses
{
	public static class ArgumentVerifier
	{
		public static void CantBeNull(object toVerify, string argumentName)
		{
			if (toVerify == null)
				throw new ArgumentNullException(argumentName);
		}
	}
}
