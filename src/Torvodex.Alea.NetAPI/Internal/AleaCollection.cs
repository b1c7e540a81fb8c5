/*
 * Keeps a lazily loaded list of named objects. Every accessor first calls Load, which runs the
 * loader delegate with its stored parameters only while the collection is marked invalid, then
 * clears the flag. Name lookups go through a case-insensitive map from name to index, built from
 * the loaded list on first use and dropped whenever the list is reloaded. Setting Invalid to true
 * therefore makes the next access fetch a fresh list and a fresh map. The non-generic interface
 * members forward to the typed ones.
 */
namespace Torvodex.Alea.NetAPI
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using Torvodex.Alea.ErrorCodes;

	/// <summary>
	/// Collection of Alea automation objects that its loader fills on first use and again after it was invalidated.
	/// </summary>
	internal class AleaCollection<T> : ObjectBase, IAleaCollection<T>
		where T : class, IAleaCollectionMember
	{
		/// <summary>
		/// Builds the full member list from the parameters given at construction; it runs again
		/// after each invalidation.
		/// </summary>
		public delegate List<T> DLoader( object loaderParams );

		#region Instance Variables

		protected List<T> _collection;
		protected Dictionary<string, int> _dictionary;
		/// <summary>
		/// Starts true so that the first access runs the loader.
		/// </summary>
		protected bool _invalid = true;

		private readonly DLoader _loader;
		private readonly object _loaderParams;

		#endregion

		#region Constructors and Finalizers

		public AleaCollection( DLoader loader, object loaderParams )
		{
			_loader = loader;
			_loaderParams = loaderParams;
		}

		#endregion

		#region Loading

		protected virtual void Load()
		{
			if( _invalid )
			{
				// The list is replaced, not refilled, so an enumerator taken earlier keeps walking
				// the old list.
				_collection = _loader( _loaderParams );
				_dictionary = null;
				_invalid = false;
			}
		}

		protected virtual void LoadDictionary()
		{
			Load();
			if( _dictionary == null )
			{
				// Keys ignore case under the invariant culture, and TryAdd keeps the first index
				// when two names differ only in case: with "Units" at 0 and "UNITS" at 4, a lookup
				// of either returns 0.
				_dictionary = new Dictionary<string, int>( _collection.Count, StringComparer.InvariantCultureIgnoreCase );
				for( int i = 0; i < _collection.Count; i++ )
				{
					_dictionary.TryAdd( _collection[ i ].Name, i );
				}
			}
		}

		#endregion

		#region IAleaCollection<T> Members

		public bool Invalid
		{
			get { return _invalid; }
			set { _invalid = value; }
		}

		public int Count
		{
			get
			{
				Load();
				return _collection.Count;
			}
		}

		public bool Contains( T obj )
		{
			Load();
			return _collection.Contains( obj );
		}

		bool IAleaCollection.Contains( IAleaCollectionMember obj )
		{
			return Contains( obj as T );
		}

		public T this[ int index ]
		{
			get
			{
				Load();
				return _collection[ index ];
			}
		}

		IAleaCollectionMember IAleaCollection.this[ int index ]
		{
			get { return this[ index ]; }
		}

		public T this[ string name ]
		{
			get { return this[ GetIndex( name ) ]; }
		}

		IAleaCollectionMember IAleaCollection.this[ string name ]
		{
			get { return this[ name ]; }
		}

		public int GetIndex( string name )
		{
			int index;
			if( !TryGetIndex( name, out index ) )
			{
				// Unknown and null names both end here, since TryGetIndex answers false for them.
				throw new AleaException( "Unknown name: " + name, ( int )VBApiErrorCodes.MDSVBAERR_INVAILID_INDEX );
			}
			return index;
		}

		public bool TryGetIndex( string name, out int index )
		{
			LoadDictionary();
			index = -1;
			// A null name is refused before the lookup, because a dictionary lookup with a null
			// key throws.
			return name != null && _dictionary.TryGetValue( name, out index );
		}

		public IEnumerable<string> Names
		{
			get
			{
				Load();
				return new AleaCollectionNamesWrapper<T>( _collection );
			}
		}

		IEnumerable IAleaCollection.Names
		{
			get { return Names; }
		}

		public bool TryGetMember( string name, out T member )
		{
			int index;
			// TryGetIndex has already loaded the list, so _collection is current here.
			member = TryGetIndex( name, out index ) ? _collection[ index ] : null;
			return member != null;
		}

		public T TryGetMember( string name )
		{
			T member;
			TryGetMember( name, out member );
			return member;
		}

		bool IAleaCollection.TryGetMember( string name, out IAleaCollectionMember member )
		{
			member = TryGetMember( name );
			return member != null;
		}

		IAleaCollectionMember IAleaCollection.TryGetMember( string name )
		{
			return TryGetMember( name );
		}

		public IEnumerator<T> GetEnumerator()
		{
			Load();
			return _collection.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
