/*
 * Describes one field of an attribute table. Its name, width, decimal places and type code are
 * read from the server handle once, at construction, and exposed as fixed values alongside the
 * owning table.
 */
namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.IpoApi;
	using Torvodex.Alea.ServerApi;

	using System;

	internal class AttributeTableField : AleaCollectionMember, IAttributeTableField
	{
		#region Instance Variables

		private AttributeTable _attributeTable;
		private AttributeTableFieldType _type;
		private int _fieldWidth;
		private int _decimals;

		#endregion

		#region Constructors and Finalizers

		public AttributeTableField( AttributeTable attributeTable, int serverHandle )
			: base( Ipo.GetName( serverHandle ) )
		{
			_attributeTable = attributeTable;

			_fieldWidth = Ipo.GetSize( serverHandle );
			_decimals = Ipo.GetDecimalPlaces( serverHandle );

			// The one-character type code maps to the enum. 'C', 'N', 'D' and 'L' are matched; any
			// other code leaves _type at the enum's default value.
			switch( Ipo.GetCType( serverHandle ) )
			{
				case 'C':
					_type = AttributeTableFieldType.Character;
					break;

				case 'N':
					_type = AttributeTableFieldType.Numeric;
					break;

				case 'D':
					_type = AttributeTableFieldType.Date;
					break;

				case 'L':
					_type = AttributeTableFieldType.Logical;
					break;
			}
		}

		#endregion

		#region IAttributeTableField Members

		public AttributeTableFieldType Type
		{
			get { return this._type; }
		}

		public int Decimals
		{
			get { return this._decimals; }
		}

		public int Witdh
		{
			get { return this._fieldWidth; }
		}

		public IAttributeTable AttributeTable
		{
			get { return this._attributeTable; }
		}

		#endregion
	}
}
