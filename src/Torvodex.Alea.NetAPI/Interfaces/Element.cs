namespace Torvodex.Alea.NetAPI
{
	#region Usings
	using Torvodex.Alea.NetAPI.Framework;
	using Torvodex.Alea.ErrorCodes;
	#endregion
	/// <summary>
	/// This enum contains special identifiers for avaialble columns in import/export schema.
	/// </summary>
	enum IEColumnType { Ignore = -1, Value = -2, Note = -3 }

	/// <summary>
	/// This enum holds all possible types of elements.
	/// </summary>
	public enum ElementType { Unknown, Base, Consolidation, Text, Rule }

	/// <summary>
	/// Public interface for elements.
	/// </summary>
	public interface IElement: IAleaCollectionMember, IObjectBase
	{
		/// <summary>
		/// Gets the dimension that contains this object.
		/// </summary>
		IDimension Dimension {get;}

		/// <summary>
		/// Gets the child elements of the given element.
		/// </summary>
		IElements Children{get;}

		/// <summary>
		/// Gets the parent elements of the given element.
		/// </summary>
		IElements Parents{get;}

		/// <summary>
		/// Gets the meta information of the element.
		/// </summary>
		IElementInformation ElementInformation{get;}

		/// <summary>
		/// Gets or sets the value of an attribute specified by the dimension attribute description and the attribute collection index.
		/// </summary>
		object this[IAttributeTable table, IAttributeTableField field] {set;get;}

		/// <summary>
		/// Gets or sets the value of an attribute specified by the dimension attribute table index and the attribute field collection name.
		/// </summary>
		object this[int tableIndex, string fieldName] {set;get;}

		/// <summary>
		/// Gets the element type.
		/// </summary>
		ElementType ElementType {get;}

		/// <summary>
		/// Gets the element level
		/// </summary>
		int ElementLevel { get;}
	}

	/// <summary>
	/// Public interface for meta information about elements.
	/// </summary>
	public interface IElementInformation : IObjectBase
	{
		/// <summary>
		/// Gets the element types.
		/// </summary>
		ElementType ElementType {get;}

		/// <summary>
		/// Gets the element level.
		/// </summary>
		int ElementLevel {get;}

		/// <summary>
		///  Returns true if element is a base element otherwise false.
		/// </summary>
		bool IsBaseElement{get;}

		/// <summary>
		/// Returns true if element is a consolidation otherwise false.
		/// </summary>
		bool IsConsolidationElement{get;}

		/// <summary>
		/// Returns true if element is a text element otherwise false.
		/// </summary>
		bool IsTextElement{get;}

		/// <summary>
		/// Returns true if element is a rule element otherwise false.
		/// </summary>
		bool IsRuleElement {get;}

		/// <summary>
		/// Gets the number of children.
		/// </summary>
		int ChildCount {get;}

		/// <summary>
		/// Gets the number of parents.
		/// </summary>
		int ParentCount {get;}

		/// <summary>
		/// Returns a summary of element information.
		/// </summary>
		string ToString();
	}
}
