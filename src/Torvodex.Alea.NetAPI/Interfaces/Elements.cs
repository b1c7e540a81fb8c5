namespace Torvodex.Alea.NetAPI
{
	#region Usings
	using System;
	using System.Runtime.InteropServices;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using Torvodex.Alea.ErrorCodes;
	#endregion
	/// <summary>
	/// Type of element area.
	/// </summary>
	public enum ElemementsAreaType {WholeDimension, Subset, List, BaseElements, ConsolidatedElements}

	/// <summary>
	/// Internal use: Type of elements to load.
	/// </summary>
	enum ElementLoaderType{ All = 0, Top, Children, Parents}

	/// <summary>
	/// Public interface for element collections.
	/// </summary>
	public interface IElements : IAleaCollection<IElement>
	{
		/// <summary>
		/// Creates a list of all hierarchy elements including elements that are children of their own parents. Careful: This elements are created as copies of IElement and are not bound to AleaApi anymore (!). Only use this for evaluation of the hierarchy and lookup.
		/// </summary>
		IElements FlatHierarchy();


		/// <summary>
		/// Creates a list of all hierarchy elements of a given type. Careful: This elements are created as copies of IElement and are not bound to AleaApi anymore (!). Only use this for evaluation of the hierarchy and lookup.
		/// </summary>
		IElements FlatHierarchy(ElementType elementType);
	}

	/// <summary>
	/// Public interface for element area.
	/// </summary>
	public interface IElementsArea : IObjectBase
	{
		/// <summary>
		/// Gets the dimension instance from which the element area was created.
		/// </summary>
		IDimension Dimension {get;}

		/// <summary>
		/// Gets or sets a subset that defines the element area.
		/// </summary>
		ISubset Subset {get;set;}

		/// <summary>
		/// Gets or sets choice of the whole dimension. If false <see cref="Torvodex.Alea.NetAPI.IElements"/> is used instead.
		/// </summary>
		bool WholeDimension {get;set;}

		/// <summary>
		/// Gets or sets the type of eelement area.
		/// </summary>
		ElemementsAreaType Type {get;set;}
		
		/// <summary>
		/// Deletes the current selection.
		/// </summary>
		void Clear();

		/// <summary>
		/// Adds an element name to the element area description.
		/// </summary>
		void Add(string elementName);

		/// <summary>
		/// Adds a collection of element names to the element area description.
		/// </summary>
		[ComVisible(false)]
		void AddRange(IEnumerable<string> stringCollection);

		/// <summary>
		/// Adds a collection of element names to the element area description.
		/// </summary>
		[ComVisible(false)]
		void AddRange(IEnumerable<IElement> elementCollection);

		/// <summary>
		/// Adds a collection of element names to the element area description.
		/// </summary>
		void AddRange(StringCollection stringCollection);
	}
}
