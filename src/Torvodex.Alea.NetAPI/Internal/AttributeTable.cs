/*
 * Represents one attribute table of a dimension. Its name, field count and record count are read
 * from the answer that the server handle holds when the constructor runs, so the caller must have
 * just issued the info call on that handle. The fields are fetched only when Fields is first read:
 * the collection's loader issues one field-info call per field and builds each field from that
 * call's answer.
 */
namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.IpoApi;
	using Torvodex.Alea.ServerApi;

	using System.Collections.Generic;

	internal class AttributeTable : AleaCollectionMember, IAttributeTable
	{
		#region Instance Variables

		private Dimension _dimension;
		private int _id;
		private int _fieldCount;
		private int _recordCount;
		private AttributeTableFields _fields;

		#endregion

		#region Constructors and Finalizers

		/// <summary>
		/// Reads the table from the answer of an <see cref="UniFunction.AttrGetInfo"/> call.
		/// </summary>
		public AttributeTable( Dimension dimension, int id, int serverHandle )
			: base( Ipo.GetName( serverHandle ) )
		{
			_dimension = dimension;
			_id = id;
			_fieldCount = Ipo.GetCount( serverHandle );
			_recordCount = Ipo.GetValuesCount( serverHandle );
		}

		#endregion

		#region IAttributeTable Members

		public IDimension Dimension
		{
			get { return _dimension; }
		}

		public int Id
		{
			get { return _id; }
		}

		public int FieldCount
		{
			get { return _fieldCount; }
		}

		public int RecordCount
		{
			get { return _recordCount; }
		}

		public IAttributeTableFields Fields
		{
			get
			{
				if( _fields == null )
				{
					_fields = new AttributeTableFields( FieldsLoader, null );
				}
				return _fields;
			}
		}

		#endregion

		private List<IAttributeTableField> FieldsLoader( object parameters )
		{
			int serverHandle = _dimension.Server.ServerHandle;
			List<IAttributeTableField> fields = new List<IAttributeTableField>( _fieldCount );
			// Field ids run from 1 to the field count read at construction; a count of 0 gives an
			// empty list without any server call.
			for( int i = 1; i <= _fieldCount; i++ )
			{
				Ipo.CallBegin( serverHandle, UniFunction.AttrGetFieldInfo );
				Ipo.SetDimension( serverHandle, _dimension.Name );
				Ipo.SetTableId( serverHandle, _id );
				Ipo.SetId( serverHandle, i );
				IpoEx.Call( serverHandle );
				fields.Add( new AttributeTableField( this, serverHandle ) );
			}
			return fields;
		}
	}
}
