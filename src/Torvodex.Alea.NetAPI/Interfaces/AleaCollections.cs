namespace Torvodex.Alea.NetAPI
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	#region Usings

	#endregion

	/// <summary>
	/// Untyped public interface for collections of Alea automation objects.
	/// </summary>
	public interface IAleaCollection: IObjectBase, IEnumerable
	{
		/// <summary>
		/// Invalidates the collection.
		/// </summary>
		bool Invalid{set;get;}
		/// <summary>
		/// Gets the number of members in the collection.
		/// </summary>
		int Count{get;}
		/// <summary>
		/// Checks for existence of a passed collection element.
		/// </summary>
		/// <param name="obj">The collection element to check for.</param>
		/// <returns>True if collection contains the passed element otherwise false.</returns>
		bool Contains(IAleaCollectionMember obj);
		/// <summary>
		/// Gets a collection member by numeric index.
		/// </summary>
		IAleaCollectionMember this[int index]{get;}
		/// <summary>
		/// Gets a collection member by its name.
		/// </summary>
		IAleaCollectionMember this[string name]{get;}
		/// <summary>
		/// Gets the numeric index of a collection member specified by name.
		/// </summary>
		int GetIndex(string name);
		/// <summary>
		/// Gets the numeric index of a collection member specified by name, if it exists.
		/// </summary>
		bool TryGetIndex(string name, out int index);
		/// <summary>
		/// Gets an <see cref="IEnumerable"/> collection of strings with the name of each member in the collection.
		/// </summary>
		IEnumerable Names{get;}
		/// <summary>
		/// Gets the collection member specified by name, if it exists.
		/// </summary>
		bool TryGetMember(string name, out IAleaCollectionMember member);
		/// <summary>
		/// Gets the collection member specified by name, if it exists.
		/// </summary>
		IAleaCollectionMember TryGetMember(string name);
	}
	/// <summary>
	/// Untyped public interface for elements of a <see cref="IAleaCollection"/>.
	/// </summary>
	public interface IAleaCollectionMember: IObjectBase
	{
		/// <summary>
		/// Gets the name of the collection member.
		/// </summary>
		string Name{get;}
		/// <summary>
		/// Gets the name of the collection member.
		/// </summary>
		string ToString();
	}

	/// <summary>
	/// Typed public interface for collections of Alea automation objects.
	/// </summary>
	[ComVisible(false)]
	public interface IAleaCollection<MemberT>: IAleaCollection,IEnumerable<MemberT>
		where MemberT: IAleaCollectionMember
	{
	
		/// <summary>
		/// Checks for existence of a passed collection element.
		/// </summary>
		/// <param name="obj">The collection element to check for.</param>
		/// <returns>True if collection contains the passed element otherwise false.</returns>
		bool Contains(MemberT obj);
		/// <summary>
		/// Gets a collection member by numeric index.
		/// </summary>
		MemberT this[int index]{get;}
		/// <summary>
		/// Gets a collection member by its name.
		/// </summary>
		MemberT this[string name]{get;}
		/// <summary>
		/// Gets an <see cref="IEnumerable"/> collection of strings with the name of each member in the collection.
		/// </summary>
		IEnumerable<string> Names{get;}
		/// <summary>
		/// Gets the collection member specified by name, if it exists.
		/// </summary>
		bool TryGetMember(string name, out MemberT member);
		/// <summary>
		/// Gets the collection member specified by name, if it exists.
		/// </summary>
		MemberT TryGetMember(string name);
	}
}
