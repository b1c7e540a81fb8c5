namespace Torvodex.Alea.NetAPI
{
	#region Usings
	using Torvodex.Alea.NetAPI.Framework;
	#endregion
	/// <summary>
	/// Public interface of dimension.
	/// </summary>
	public interface IDimension: IAleaCollectionMember, IObjectBase
	{

		/// <summary>
		/// Gets the weight of the combination of two elements.
		/// </summary>
		/// <param name="parentName">Name of parent element.</param>
		/// <param name="childName">Name of the child element.</param>
		double Weight(string parentName,string childName);


		/// <summary>
		/// Gets meta information of the dimension.
		/// </summary>
		IDimensionInformation DimensionInformation{get;}

		/// <summary>
		/// Gets the server that contains the store holding the cube.
		/// </summary>
		IServer Server{get;}

		/// <summary>
		/// Gets the store that contains the cube.
		/// </summary>
		IStore Store{get;}


		/// <summary>
		/// Gets or sets whether to cache the elements' attributes. Instances of <see cref="Torvodex.Alea.NetAPI.IElement"/> will then also cache their attributes.
		/// <para>The attribute cache is kept up to date via <see cref="Torvodex.Alea.NetAPI.IElement"/> objects' methods. If someone other than the <see cref="Torvodex.Alea.NetAPI.IElement"/> object changes an attribute
		/// value, <see cref="Torvodex.Alea.NetAPI.IDimension.ClearAttributeCache()"/> should be invoked to clear the attribute cache. The next request for an element attribute will install
		/// a completely current cache.</para> 
		/// </summary>
		bool CacheAttributes {get;set;}

		/// <summary>
		/// Clears the attribute cache. All cached attributes of the dimension instance will be cleared. The next request for an element attribute will install
		/// a completely current cache.
		/// </summary>
		void ClearAttributeCache();

		/// <summary>
		/// Gets collection of elements of the dimension.
		/// </summary>
		IElements Elements{get;}

		/// <summary>
		/// Creates a new Alea.Element.
		/// Returns Element.
		/// </summary>
		IElement CreateElement(string name);


		/// <summary>
		/// Gets collection of elements at root level of hierarchy.
		/// </summary>
		IElements HierarchyElements{get;}

		/// <summary>
		/// Gets collection of attribute tables of the dimension.
		/// </summary>
		IAttributeTables AttributeTables{get;}

		/// <summary>
		/// Gets collection of subsets of the dimension.
		/// </summary>
		ISubsets Subsets{get;}
	}

	/// <summary>
	/// Public interface of meta information of a dimension.
	/// </summary>
	public interface IDimensionInformation : IObjectBase
	{
		/// <summary>
		/// Gets the total count of elements in the dimension.
		/// </summary>
		int ElementsCount {get;}

		/// <summary>
		/// Gets the last update count of the dimension.
		/// </summary>
		int LastUpdate {get;}

		/// <summary>
		/// Gets the name of the data acsses cube.
		/// </summary>
		string DataAccessCube {get;}

		/// <summary>
		///Returns a summary of dimension information. 
		/// </summary>
		/// <returns>Current dimension informations as string.</returns>
		string ToString();
	}
}
