/*
 * Presents a collection of named members as a read-only collection of their names, so callers
 * holding elements can reach methods that take string coordinates. Both enumerators walk the
 * wrapped collection on each call and yield each member's Name, so later changes to it show
 * through. Count reads through to it as well, and every other member throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Torvodex.Alea.NetAPI
{
	internal class AleaCollectionNamesWrapper<T> : ICollection<string>
		where T : class, IAleaCollectionMember
	{
		private ICollection<T> _collection;
		public AleaCollectionNamesWrapper( ICollection<T> collection )
		{
			// A null collection is rejected here, so the enumerators and Count never dereference
			// null.
			if( collection == null )
			{
				throw new ArgumentNullException( "collection" );
			}

			this._collection = collection;
		}

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			foreach(T item in _collection)
			{
			    yield return item.Name;
			}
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
			throw new NotSupportedException();
		}

		int ICollection<string>.Count
		{
			get { return this._collection.Count; }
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
			foreach (T item in _collection)
			{
				yield return item.Name;
			}
		}

		#endregion
	}
}
