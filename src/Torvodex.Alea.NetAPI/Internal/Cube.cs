/*
 * Implements a server cube as a thin layer over handle-based server calls, identified on the
 * server by its inherited name. Each cell operation has overloads taking a StringCollection, a
 * string array or IElement objects. Each converts its coordinates to an ICollection<string> of
 * names and forwards to the string-collection overload, which issues the call with the coordinate
 * list and the cube's dimension count. Writes and deletes of cell values first check the store for
 * an active bulk transfer and, if one exists, queue into it instead of calling the server.
 * Dimensions and CubeInformation are loaded lazily on first access and then kept.
 */
namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.ServerApi;
	using Torvodex.Alea.IpoApi;

	using System;
	using System.Globalization;
	using System.Collections.Specialized;
	using System.Collections.Generic;
	using System.Collections;

	/// <summary>
	/// This is internal cube implementation that consumers should never be aware of.
	/// </summary>
	internal class Cube : AleaCollectionMember, ICube
	{
		#region Instance Variables

		private Server _server;
		private Dimensions _dimensions;
		private CubeInformation _cubeInformation;
		private Store _store;

		#endregion

		#region Constructors and Finalizers

		public Cube( string name, Server server ) :
			base( name )
		{
			_server = server;
			// The store is held as its concrete Store type because the value writes below ask it
			// for an active bulk transfer.
			_store = ( Store )server.Store;
		}

		#endregion

		#region ICube Members

		public void Save()
		{
			IpoEx.CallName( _server.ServerHandle, UniFunction.SaveTable, _name );
		}

		public void Refresh()
		{
		}

		public void Clear()
		{
			IpoEx.CallName( _server.ServerHandle, UniFunction.TableMemRemove, _name );
		}

		public void Export( string exportFile, char delimiter, char decimalSeparator )
		{
			const int options = 40;

			// The delimiter goes in the low byte and the decimal separator in the next byte, since
			// << binds tighter than |. For ';' (0x3B) and ',' (0x2C) the packed value is 0x2C3B.
			// Each char is cast to byte first, so only its low eight bits survive.
			IpoEx.InitCubeFileEncodingParamFlags(
				_server.ServerHandle, UniFunction.ExportCube, _name, exportFile, IpoEncoding.Ansi,
				( uint ) ( byte )delimiter | ( uint ) ( byte )decimalSeparator << 8, options );
			IpoEx.Call( _server.ServerHandle );
		}

		public void Export( string exportFile )
		{
			// Defaults to a tab delimiter and the current culture's decimal separator, resolved
			// through the CultureInfo overload.
			Export( exportFile, '\t', CultureInfo.CurrentCulture );
		}

		public void Export( string exportFile, char delimiter )
		{
			Export( exportFile, delimiter, CultureInfo.CurrentCulture );
		}

		public void Export( string exportFile, char delimiter, CultureInfo culture )
		{
			if( culture == null )
			{
				throw new ArgumentNullException( "culture" );
			}

			// Only the first character of the culture's decimal separator is used. For a culture
			// whose separator is "," the export gets ','.
			Export( exportFile, delimiter, culture.NumberFormat.NumberDecimalSeparator[ 0 ] );
		}

		public bool Import(
			string importFile, string errorFile, char delimiter, ArrayList fields )
		{
			if( fields == null )
			{
				throw new ArgumentNullException( "fields" );
			}

			// One field index is expected per dimension, plus one more. A cube with three
			// dimensions needs four entries.
			if( fields.Count != Dimensions.Count + 1 )
			{
				throw new AleaException( "Invalid number of fields" );
			}

			// The first entry must be a boxed int; the loop below unboxes every entry as int.
			if( fields[ 0 ].GetType() != typeof( int ) )
			{
				throw new AleaException( "Type mismatch: ArrayList of ints expected!" );
			}

			// The call is set up with the import file, ANSI encoding and the delimiter as a single
			// byte. The optional error log and the field ids are added afterwards.
			IpoEx.InitCubeFileEncodingParamFlags(
				_server.ServerHandle, UniFunction.ImportCube, _name, importFile, IpoEncoding.Ansi, ( byte )delimiter, 4 );

			if( !string.IsNullOrEmpty( errorFile ) )
			{
				Ipo.SetErrorLog( _server.ServerHandle, errorFile );
			}

			foreach( int i in fields )
			{
				Ipo.SetId( _server.ServerHandle, i );
			}

			// CallEnd finishes the call. A result of 0 gives true, and any other code gives false
			// rather than throwing.
			return ( Ipo.CallEnd( _server.ServerHandle ) == 0 );
		}

		public bool Import( string importFile, string errorFile, ArrayList fields )
		{
			return Import( importFile, errorFile, '\t', fields );
		}

		public bool Import( string importFile, string errorFile )
		{
			return Import( importFile, errorFile, '\t' );
		}

		public bool Import( string importFile, string errorFile, char delimiter )
		{
			// The default mapping is the identity. For three dimensions the fields are 0, 1, 2, 3,
			// which is Count + 1 entries and passes the count check in the main overload.
			ArrayList fields = new ArrayList( Dimensions.Count + 1 );

			for( int i = 0; i <= Dimensions.Count; i++ )
			{
				fields.Add( i );
			}

			return Import( importFile, errorFile, delimiter, fields );
		}

		public object GetCellValue( StringCollection elements )
		{
			return GetCellValue( CollectionWrapper.Create( elements ) );
		}

		public object GetCellValue( params string[] elements )
		{
			return GetCellValue( ( ICollection<string> )elements );
		}

		public object GetCellValue( ICollection<string> elements )
		{
			// Reading Dimensions.Count loads the dimensions from the server on first use.
			IpoEx.CallCoordinates(
				_server.ServerHandle, UniFunction.GetCell, _name, elements, Dimensions.Count );

			int flags = Ipo.GetFlags( _server.ServerHandle );
			// The missing flag is tested first, so an empty cell yields null even if other bits
			// are set. A string cell yields its text, and anything else yields the numeric value.
			if( ( flags & ServerConstants.CS_MISSING ) != 0 )
			{
				return null;
			}
			else if( ( flags & ServerConstants.CS_STRING ) != 0 )
			{
				return Ipo.GetSValue( _server.ServerHandle );
			}
			else
			{
				return Ipo.GetNValue( _server.ServerHandle );
			}
		}

		public object GetCellValue( ICollection<IElement> elements )
		{
			return GetCellValue( new AleaCollectionNamesWrapper<IElement>( elements ) );
		}

		public ICell CreateCell( StringCollection elements )
		{
			return CreateCell( CollectionWrapper.Create( elements ) );
		}

		public ICell CreateCell( params string[] elements )
		{
			return CreateCell( ( ICollection<string> )elements );
		}

		public ICell CreateCell( ICollection<string> elements )
		{
			return new Cell( this, elements );
		}

		public ICell CreateCell( ICollection<IElement> elements )
		{
			return CreateCell( new AleaCollectionNamesWrapper<IElement>( elements ) );
		}

		public string GetCellNote( StringCollection elements )
		{
			return GetCellNote( CollectionWrapper.Create( elements ) );
		}

		public string GetCellNote( params string[] elements )
		{
			return GetCellNote( ( ICollection<string> )elements );
		}

		public string GetCellNote( ICollection<string> elements )
		{
			IpoEx.CallCoordinates(
				_server.ServerHandle, UniFunction.GetCommentText, _name, elements, Dimensions.Count );
			return Ipo.GetSValue( _server.ServerHandle );
		}

		public string GetCellNote( ICollection<IElement> elements )
		{
			return GetCellNote( new AleaCollectionNamesWrapper<IElement>( elements ) );
		}

		public void PutCellValue( object value, StringCollection elements )
		{
			PutCellValue( value, CollectionWrapper.Create( elements ) );
		}

		public void PutCellValue( object value, params string[] elements )
		{
			PutCellValue( value, ( ICollection<string> )elements );
		}

		public void PutCellValue( object value, ICollection<string> elements )
		{
			// A non-null result means a bulk transfer of cell values is active on the store. The
			// cast assumes that transfer is a BTDataPutValue.
			BTDataPutValue btRequest = ( BTDataPutValue )_store.GetBulkTransger( BulkTransferType.PutCellValue );
			if( btRequest == null )
			{
				// Outside bulk mode, a null value is treated as a delete.
				if( value == null )
				{
					DeleteCellValue( elements );
				}
				else
				{
					IpoEx.CallPutCell( _server.ServerHandle, UniFunction.PutCell, _name, elements, Dimensions.Count, value );
				}
			}
			else
			{
				// In bulk mode the value, null included, is queued on the request for this server
				// and cube name, and no server call is made here.
				BTDataPutValueRequest req = btRequest.FindOrCreateReq( _server, _name );
				req.AddRequest( value, elements );
			}
		}

		public void PutCellValue( object value, ICollection<IElement> elements )
		{
			PutCellValue( value, new AleaCollectionNamesWrapper<IElement>( elements ) );
		}

		public void PutCellNote( string note, StringCollection elements )
		{
			PutCellNote( note, CollectionWrapper.Create( elements ) );
		}

		public void PutCellNote( string note, params string[] elements )
		{
			PutCellNote( note, ( ICollection<string> )elements );
		}

		public void PutCellNote( string note, ICollection<string> elements )
		{
			// A null or empty note removes the existing note instead of writing an empty one.
			if( string.IsNullOrEmpty( note ) )
			{
				// delete cell note
				
				DeleteCellNote( elements );
				return;
			}

			IpoEx.CallPutCell(
				_server.ServerHandle, UniFunction.SetCommentText, _name, elements, Dimensions.Count, note );


		}

		public void PutCellNote( string note, ICollection<IElement> elements )
		{
			PutCellNote( note, new AleaCollectionNamesWrapper<IElement>( elements ) );
		}

		public void DeleteCellValue( StringCollection elements )
		{
			DeleteCellValue( CollectionWrapper.Create( elements ) );
		}

		public void DeleteCellValue( params string[] elements )
		{
			DeleteCellValue( ( ICollection<string> )elements );
		}

		public void DeleteCellValue( ICollection<string> elements )
		{
			// This is the same bulk-transfer check as in PutCellValue, so deletes queued in bulk
			// mode share the request used for writes.
			BTDataPutValue btRequest = ( BTDataPutValue )_store.GetBulkTransger( BulkTransferType.PutCellValue );

			if( btRequest == null )
			{
				IpoEx.SetCoordinates(
					_server.ServerHandle, UniFunction.DeleteCell, _name, elements, Dimensions.Count );

				int itr = Ipo.CallEnd( _server.ServerHandle );
				// Results 0 and 66 are both accepted as success. Any other code raises
				// AleaException carrying that code.
				switch( itr )
				{
					case 0:
					case 66:
						// Ok
						break;

					default:
						throw new AleaException(
						"Alea error occurred. Analyze error code for details.", itr );
				}
			}
			else
			{
				BTDataPutValueRequest req = btRequest.FindOrCreateReq( _server, _name );
				// A queued null value stands for a delete, matching how PutCellValue queues a
				// null.
				req.AddRequest( null, elements );
			}
		}

		public void DeleteCellValue( ICollection<IElement> elements )
		{
			DeleteCellValue( new AleaCollectionNamesWrapper<IElement>( elements ) );
		}

		public void DeleteCellNote( StringCollection elements )
		{
			DeleteCellNote( CollectionWrapper.Create( elements ) );
		}

		public void DeleteCellNote( params string[] elements )
		{
			DeleteCellNote( ( ICollection<string> )elements );
		}

		public void DeleteCellNote( ICollection<string> elements )
		{
			IpoEx.CallCoordinates(
				_server.ServerHandle, UniFunction.DelCommentText, _name, elements, Dimensions.Count );
		}

		public void DeleteCellNote( ICollection<IElement> elements )
		{
			DeleteCellNote( new AleaCollectionNamesWrapper<IElement>( elements ) );
		}

		public ICubeInformation CubeInformation
		{
			get
			{
				// Built once, on first access. The snapshot it reads at construction is kept for
				// the life of this Cube object.
				if( _cubeInformation == null )
				{
					_cubeInformation = new CubeInformation( _server.ServerHandle, this );
				}

				return _cubeInformation;
			}
		}

		public IServer Server
		{
			get { return _server; }
		}

		public IStore Store
		{
			get { return _store; }
		}

		public IDimensions Dimensions
		{
			get
			{
				// The collection receives DimensionLoader and null parameters. The server is
				// queried only when the collection calls the loader.
				if( _dimensions == null )
				{
					_dimensions = new Dimensions(
						new AleaCollection<IDimension>.DLoader( DimensionLoader ), null );
				}

				return _dimensions;
			}
		}

		private List<IDimension> DimensionLoader( object parameters )
		{
			// GetTableInfo is called first. Then the dimension count, and one GetDimension per
			// dimension, are read from the same handle in that order.
			IpoEx.CallName( _server.ServerHandle, UniFunction.GetTableInfo, _name );
			int dimensionCount = Ipo.GetDimensionCount( _server.ServerHandle );

			List<IDimension> dimensions = new List<IDimension>( dimensionCount );
			for( int i = 0; i < dimensionCount; i++ )
			{
				dimensions.Add( new Dimension( Ipo.GetDimension( _server.ServerHandle ), _server ) );
			}

			return dimensions;
		}

		public IDataArea CreateDataArea( StringCollection[] dimensionElements )
		{
			if( dimensionElements == null )
			{
				throw new ArgumentNullException( "dimensionElements" );
			}

			return new DataArea( this, dimensionElements );
		}

		public IDataArea CreateDataArea()
		{
			return new DataArea( this );
		}

		public IDataArea CreateDataArea( params string[] dimensionElements )
		{
			if( dimensionElements == null )
			{
				throw new ArgumentNullException( "dimensionElements" );
			}
			
			return new DataArea( this, dimensionElements );
		}

		public IDataImportExport CreateDataImportExport()
		{
			return new DataImportExport( this );
		}

		public IDataImportExport CreateDataImportExport( params string[] fieldsDescription )
		{
			return new DataImportExport( this, fieldsDescription );
		}

		public IDataImportExport CreateDataImportExport(
			char delimiter, CultureInfo cultureInfo, bool useOldFormat, bool useMetaData )
		{
			return new DataImportExport( this, delimiter, cultureInfo, useOldFormat, useMetaData );
		}

		public IDataImportExport CreateDataImportExport(
			char delimiter, CultureInfo cultureInfo, bool useOldFormat, bool useMetaData,
			params string[] fieldsDescription )
		{
			return new DataImportExport( this, delimiter, cultureInfo, useOldFormat, useMetaData, fieldsDescription );
		}

		#endregion
	}
}
