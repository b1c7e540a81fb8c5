/*
 * Adapts a non-generic ICollection, such as a StringCollection, to a read-only
 * ICollection<string>. Callers go through Create, which wraps only when needed. Count, CopyTo and
 * enumeration delegate to the wrapped collection, IsReadOnly is true, and the other mutating and
 * lookup members throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Torvodex.Alea.NetAPI
{
	internal class CollectionWrapper : ICollection<string>
	{
		private readonly ICollection _collection;

		private CollectionWrapper( ICollection collection )
		{
			if( collection == null )
			{
				throw new ArgumentNullException( "collection" );
			}

			_collection = collection;
		}

		public static ICollection<string> Create( ICollection collection )
		{
			// An input that already implements ICollection<string> is returned as is. A null input
			// also fails the cast and reaches the constructor, which throws ArgumentNullException.
			ICollection<string> wc = collection as ICollection<string>;
			if (wc == null)
			{
				wc = new CollectionWrapper( collection );
			}
			return wc;
		}
		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _collection.GetEnumerator();
		}

		#endregion

		#region ICollection<string> Members

		void ICollection<string>.Add( string item )
		{
			throw new NotSupportedException();
		}

		void ICollection<string>.Clear()
		{
			throw new NotSupportedException();
		}

		bool ICollection<string>.Contains( string item )
		{
			throw new NotSupportedException();
		}

		void ICollection<string>.CopyTo( string[] array, int arrayIndex )
		{
			_collection.CopyTo( array, arrayIndex );
		}

		int ICollection<string>.Count
		{
			get { return _collection.Count; }
		}

		bool ICollection<string>.IsReadOnly
		{
			get { return true; }
		}

		bool ICollection<string>.Remove( string item )
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IEnumerable<string> Members

		IEnumerator<string> IEnumerable<string>.GetEnumerator()
		{
			// Each item is cast to string as it is yielded.
			foreach (string s in _collection)
			{
				yield return s;
			}
		}

		#endregion
	}
}
