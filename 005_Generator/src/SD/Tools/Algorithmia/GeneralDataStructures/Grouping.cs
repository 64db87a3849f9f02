/*
 * Pairs a key with a sequence of elements so they satisfy LINQ's IGrouping. Enumeration hands out
 * the stored sequence's own enumerator, and the non-generic GetEnumerator forwards to the generic
 * one.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace SD.Tools.Algorithmia.GeneralDataStructures
{
	public class Grouping<TKey, TElement> : IGrouping<TKey, TElement>
	{
		private readonly TKey _key;
		private readonly IEnumerable<TElement> _elements;

		#region Constructor(s)

		public Grouping(TKey key, IEnumerable<TElement> elements)
		{
			_key = key;
			_elements = elements;
		}

		#endregion

		#region IEnumerable<TSource> Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public IEnumerator<TElement> GetEnumerator()
		{
			if(_elements == null)
			{
				return null;
			}
			return _elements.GetEnumerator();
		}
		#endregion

		#region IGrouping<TKey,TSource> Members

		/// <summary>
		/// Implemented explicitly, so Key is reachable only through an IGrouping reference, not
		/// directly on a Grouping variable.
		/// </summary>
		TKey IGrouping<TKey, TElement>.Key
		{
			get { return _key; }
		}

		#endregion

	}

}
