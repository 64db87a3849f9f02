using System;
using System.Collections.Generic;
using SD.Tools.Algorithmia.UtilityClasses;

namespace SD.Tools.Algorithmia.GeneralDataStructures
{
	/// <summary>
	/// Extension method class to extend regular C# classes
	/// </summary>
	public static class ExtensionMethods
	{
		#region ToMultiValueDictionary

		/// <summary>
		/// Converts a IEnumerable(TValue) to a MultiValueDictionary UsingKeySelectorFunction. If source is null, null is returned. 
		/// </summary>
		/// <typeparam name="TKey">The type of the key of the Dictionary</typeparam>
		/// <typeparam name="TValue">The type of the value of the dictionary</typeparam>
		/// <param name="source">The source.</param>
		/// <param name="keySelectorFunc">The key selector func.</param>
		/// <returns></returns>
		public static MultiValueDictionary<TKey, TValue> ToMultiValueDictionary<TKey, TValue>( this IEnumerable<TValue> source, Func<TValue, TKey> keySelectorFunc )
		{
			// If the source is null, obviously we're not going to enumerate it. Return a null dictionary. 
			if( source == null )
				return null;
			// Checked only after the null-source test, so a null source with a null selector still
			// returns null and does not throw.
			ArgumentVerifier.CantBeNull( keySelectorFunc, "keySelectorFunc" );
			MultiValueDictionary<TKey, TValue> toReturn = new MultiValueDictionary<TKey, TValue>();
			// An empty source gives an empty dictionary, not null. The whole source is enumerated
			// once, here.
			foreach( TValue element in source )
			{
				TKey mappedKey = keySelectorFunc.Invoke( element );
				// Elements whose selector returns the same key end up as several values under that
				// one key.
				toReturn.Add( mappedKey, element );
			}
			return toReturn;
		}

		#endregion
	}
}
