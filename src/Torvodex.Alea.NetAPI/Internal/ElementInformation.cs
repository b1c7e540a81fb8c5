/*
 * Captures one element's type flags, level, child count and parent count from a single server call
 * made by the constructor. The values are a snapshot and are not refreshed later.
 */
namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.IpoApi;
	using Torvodex.Alea.ServerApi;

	using System.Text;

	internal class ElementInformation : ObjectBase, IElementInformation
	{
		#region Instance Variables

		private int _flags;
		private int _level;
		private int _childCount;
		private int _parentCount;

		#endregion

		#region Constructors and Finalizers

		public ElementInformation( Element element )
		{
			int serverHandle = element.Dimension.Server.ServerHandle;
			IpoEx.GetElementInfo( serverHandle, element.Dimension.Name, element.Name );

			// These reads take the answer of the call above on the same handle, so they must
			// follow it directly.
			_flags = Ipo.GetFlags( serverHandle );
			_level = Ipo.GetLevel( serverHandle );
			_childCount = Ipo.GetCount( serverHandle );
			_parentCount = Ipo.GetParentsCount( serverHandle );
		}

		#endregion

		#region IElementInformation Members

		public ElementType ElementType
		{
			// Flags are checked in a fixed order, so an element with both the base and the text
			// bit reports Base; with none of the four bits it is Unknown.
			get
			{
				if( IsBaseElement )
				{
					return ElementType.Base;
				}
				if( IsConsolidationElement )
				{
					return ElementType.Consolidation;
				}
				if( IsTextElement )
				{
					return ElementType.Text;
				}
				return IsRuleElement ? ElementType.Rule : ElementType.Unknown;
			}
		}

		public int ElementLevel
		{
			get { return _level; }
		}

		public bool IsBaseElement
		{
			get { return ( _flags & ServerConstants.MDS_ET_N ) != 0; }
		}

		public bool IsConsolidationElement
		{
			get { return ( _flags & ServerConstants.MDS_ET_C ) != 0; }
		}

		public bool IsTextElement
		{
			get { return ( _flags & ServerConstants.MDS_ET_S ) != 0; }
		}

		public bool IsRuleElement
		{
			get { return ( _flags & ServerConstants.MDS_ET_R ) != 0; }
		}

		public int ChildCount
		{
			get { return _childCount; }
		}

		public int ParentCount
		{
			get { return _parentCount; }
		}

		#endregion

		/// <summary>
		/// Gives a line such as "ElementType=Consolidation, ElementLevel=1, ChildCount=3,
		/// ParentCount=0".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( "ElementType=" );
			sb.Append( ElementType );
			sb.Append( ", ElementLevel=" );
			sb.Append( _level );
			sb.Append( ", ChildCount=" );
			sb.Append( _childCount );
			sb.Append( ", ParentCount=" );
			sb.Append( _parentCount );
			return sb.ToString();
		}
	}
}
