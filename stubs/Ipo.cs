// STAND-IN: the cursor client API of the Alea server, written for this library's calls against the
// in-process stand-in server in StubServer. It is not the vendor's client library. The cursor is
// the server handle: CallBegin clears its inputs, the setters add inputs, CallEnd runs the
// function and answers 0 or an error code, the getters read the answer until the next CallBegin.
namespace Torvodex.Alea.IpoApi
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Text;

	using Torvodex.Alea.ErrorCodes;
	using Torvodex.Alea.NetAPI.Flat;
	using Torvodex.Alea.ServerApi;

	/// <summary>
	/// One answer of the server, or one item of a list answer.
	/// </summary>
	internal class IpoItem
	{
		public string Name;
		public string LongName;
		public string RefName;
		public string User;
		public string Version;
		public string Dart;
		public string SValue;
		public double NValue;
		public char CType;
		public int Level;
		public int Flags;
		public int Count;
		public int ParentsCount;
		public int Stamp;
		public int ElementsCount;
		public int ValuesCount;
		public int CachedValuesCount;
		public int DecimalPlaces;
		public int Size;
		public List<string> Dimensions = new List<string>();
	}

	internal class IpoCursor
	{
		// inputs
		public UniFunction Function;
		public string Dimension;
		public string Cube;
		public string Name;
		public string RefName;
		public string SValue;
		public double? NValue;
		public string FileName;
		public string ErrorLog;
		public IpoEncoding Encoding;
		public int Flags;
		public int TableId;
		public uint Param;
		public List<string> Elements = new List<string>();
		public List<int> Ids = new List<int>();

		// answer
		public IpoItem Result = new IpoItem();
		public IpoItem Current;
		public List<IpoItem> Items = new List<IpoItem>();
		public int ItemIndex;
		public int DimensionIndex;

		// kept between calls: the last built subset and the last subset selection
		public List<StubElement> Subset = new List<StubElement>();
		public List<StubSubset> Selection = new List<StubSubset>();

		public int Id
		{
			get
			{
				if( Ids.Count == 0 )
				{
					throw new StubServerException( ClientSupportErrorCodes.ECI_BAD_PARAM, "Id missing" );
				}
				return Ids[ 0 ];
			}
		}
	}

	internal static class Ipo
	{
		private const int ItemBatch = 50;
		private const int CellWasEmpty = 66;

		private static readonly Dictionary<int, IpoCursor> _cursors = new Dictionary<int, IpoCursor>();

		private static IpoCursor Cursor( int cursor )
		{
			lock( StubServer.SyncRoot )
			{
				IpoCursor state;
				if( !_cursors.TryGetValue( cursor, out state ) )
				{
					state = new IpoCursor();
					state.Current = state.Result;
					_cursors[ cursor ] = state;
				}
				return state;
			}
		}

		#region Call

		public static void CallBegin( int cursor, UniFunction function )
		{
			IpoCursor state = Cursor( cursor );
			List<StubElement> subset = state.Subset;
			List<StubSubset> selection = state.Selection;
			state = new IpoCursor();
			state.Function = function;
			state.Current = state.Result;
			state.Subset = subset;
			state.Selection = selection;
			lock( StubServer.SyncRoot )
			{
				_cursors[ cursor ] = state;
			}
		}

		public static int CallEnd( int cursor )
		{
			IpoCursor state = Cursor( cursor );
			lock( StubServer.SyncRoot )
			{
				try
				{
					StubSession session = StubServer.Session( cursor );
					return Run( state, session.Database );
				}
				catch( StubServerException e )
				{
					return e.Code;
				}
			}
		}

		#endregion

		#region Setters

		public static void SetDimension( int cursor, string name ) { Cursor( cursor ).Dimension = name; }
		public static void SetCube( int cursor, string name ) { Cursor( cursor ).Cube = name; }
		public static void SetName( int cursor, string name ) { Cursor( cursor ).Name = name; }
		public static void SetRefName( int cursor, string name ) { Cursor( cursor ).RefName = name; }
		public static void SetElement( int cursor, string name ) { Cursor( cursor ).Elements.Add( name ); }
		public static void SetId( int cursor, int id ) { Cursor( cursor ).Ids.Add( id ); }
		public static void SetTableId( int cursor, int id ) { Cursor( cursor ).TableId = id; }
		public static void SetFlags( int cursor, int flags ) { Cursor( cursor ).Flags = flags; }
		public static void SetParam( int cursor, uint param ) { Cursor( cursor ).Param = param; }
		public static void SetSValue( int cursor, string value ) { Cursor( cursor ).SValue = value; }
		public static void SetNValue( int cursor, double value ) { Cursor( cursor ).NValue = value; }
		public static void SetFileName( int cursor, string fileName ) { Cursor( cursor ).FileName = fileName; }
		public static void SetErrorLog( int cursor, string fileName ) { Cursor( cursor ).ErrorLog = fileName; }
		public static void SetEncoding( int cursor, IpoEncoding encoding ) { Cursor( cursor ).Encoding = encoding; }

		#endregion

		#region Getters

		public static string GetName( int cursor ) { return Cursor( cursor ).Current.Name; }
		public static string GetLongName( int cursor ) { return Cursor( cursor ).Current.LongName; }
		public static string GetRefName( int cursor ) { return Cursor( cursor ).Current.RefName; }
		public static string GetUser( int cursor ) { return Cursor( cursor ).Current.User; }
		public static string GetVersion( int cursor ) { return Cursor( cursor ).Current.Version; }
		public static string GetDART( int cursor ) { return Cursor( cursor ).Current.Dart; }
		public static string GetSValue( int cursor ) { return Cursor( cursor ).Current.SValue; }
		public static double GetNValue( int cursor ) { return Cursor( cursor ).Current.NValue; }
		public static char GetCType( int cursor ) { return Cursor( cursor ).Current.CType; }
		public static int GetLevel( int cursor ) { return Cursor( cursor ).Current.Level; }
		public static int GetFlags( int cursor ) { return Cursor( cursor ).Current.Flags; }
		public static int GetCount( int cursor ) { return Cursor( cursor ).Current.Count; }
		public static int GetParentsCount( int cursor ) { return Cursor( cursor ).Current.ParentsCount; }
		public static int GetStamp( int cursor ) { return Cursor( cursor ).Current.Stamp; }
		public static int GetElementsCount( int cursor ) { return Cursor( cursor ).Current.ElementsCount; }
		public static int GetValuesCount( int cursor ) { return Cursor( cursor ).Current.ValuesCount; }
		public static int GetCachedValuesCount( int cursor ) { return Cursor( cursor ).Current.CachedValuesCount; }
		public static int GetDecimalPlaces( int cursor ) { return Cursor( cursor ).Current.DecimalPlaces; }
		public static int GetSize( int cursor ) { return Cursor( cursor ).Current.Size; }
		public static int GetDimensionCount( int cursor ) { return Cursor( cursor ).Result.Dimensions.Count; }

		/// <summary>
		/// Steps through the dimensions of a cube answer.
		/// </summary>
		public static string GetDimension( int cursor )
		{
			IpoCursor state = Cursor( cursor );
			return state.Result.Dimensions[ state.DimensionIndex++ ];
		}

		/// <summary>
		/// Steps to the next item of a list answer; false after the last one.
		/// </summary>
		public static bool GetNextItem( int cursor )
		{
			IpoCursor state = Cursor( cursor );
			if( state.ItemIndex >= state.Items.Count )
			{
				return false;
			}
			state.Current = state.Items[ state.ItemIndex++ ];
			return true;
		}

		#endregion

		#region Server functions

		private static int Run( IpoCursor c, StubDatabase database )
		{
			IpoItem r = c.Result;
			switch( c.Function )
			{
				case UniFunction.GetSettings:
					r.Version = Torvodex.Alea.Version.VersionNumber.VersionString;
					break;

				case UniFunction.GetDimensionCount:
					r.Count = database.Dimensions.Count;
					break;

				case UniFunction.GetDimensionInfo:
				{
					StubDimension dimension = c.Name != null ? database.Dimension( c.Name ) : ById( database.Dimensions, c.Id );
					r.Name = dimension.Name;
					r.Stamp = dimension.Stamp;
					r.Dart = dimension.DataAccessCube;
					r.ElementsCount = dimension.Elements.Count;
					break;
				}

				case UniFunction.GetTableCount:
					r.Count = database.Cubes.Count;
					break;

				case UniFunction.GetTableInfo:
				{
					StubCube cube = c.Name != null ? database.Cube( c.Name ) : ById( database.Cubes, c.Id );
					r.Name = cube.Name;
					r.CType = 'U';
					r.Stamp = cube.Stamp;
					r.ValuesCount = cube.Cells.Count;
					r.CachedValuesCount = cube.Calculated.Count;
					r.Flags = ServerConstants.TI_LOADED | ( cube.Visible ? ServerConstants.TI_VISIBLE : 0 );
					r.Dimensions = cube.Dimensions.Select( d => d.Name ).ToList();
					break;
				}

				case UniFunction.GetElementInfo:
				{
					StubElement element = database.Dimension( c.Dimension ).Find( c.Name );
					Describe( r, element );
					r.Count = element.Children.Count;
					r.ParentsCount = element.Parents.Count;
					break;
				}

				case UniFunction.GetSubElem:
				{
					StubElement parent = database.Dimension( c.Dimension ).Find( Single( c.Elements ) );
					int index = parent.Children.FindIndex( e => string.Equals( e.Name, c.Name, StringComparison.OrdinalIgnoreCase ) );
					if( index < 0 )
					{
						throw new StubServerException( VBApiErrorCodes.MDSVBAERR_WRONG_SPEC_ARGUMENT, "'" + c.Name + "' is no child of '" + parent.Name + "'" );
					}
					r.NValue = parent.Weights[ index ];
					break;
				}

				case UniFunction.GetParentElem:
					Describe( r, ById( database.Dimension( c.Dimension ).Find( Single( c.Elements ) ).Parents, c.Id ) );
					break;

				case UniFunction.GetMultipleSubElems2:
					Batch( c, database.Dimension( c.Dimension ).Find( c.Name ).Children );
					break;

				case UniFunction.BuildSubset:
				{
					StubDimension dimension = database.Dimension( c.Dimension );
					if( !string.IsNullOrEmpty( c.RefName ) )
					{
						StubSubset subset = dimension.Subsets.Find( s => string.Equals( s.RefName, c.RefName, StringComparison.OrdinalIgnoreCase ) );
						if( subset == null )
						{
							throw new StubServerException( VBApiErrorCodes.MDSVBAERR_UNKNOWN_SUBSET, "Unknown subset '" + c.RefName + "'" );
						}
						c.Subset = subset.Elements.Select( dimension.Find ).ToList();
					}
					else if( c.Ids.Contains( ServerConstants.MDS_TOP_LEVEL_IN_SUBSET ) )
					{
						c.Subset = dimension.Elements.Where( e => e.Parents.Count == 0 ).ToList();
					}
					else
					{
						c.Subset = dimension.Elements.ToList();
					}
					r.Count = c.Subset.Count;
					break;
				}

				case UniFunction.GetMultipleSubsetItems2:
					Batch( c, c.Subset );
					break;

				case UniFunction.SelectSubset:
				{
					string prefix = c.RefName == "*" ? "" : c.RefName ?? "";
					c.Selection = database.Dimension( c.Dimension ).Subsets
						.Where( s => ( s.Type & c.Flags ) != 0 && s.RefName.StartsWith( prefix, StringComparison.OrdinalIgnoreCase ) ).ToList();
					r.Count = c.Selection.Count;
					break;
				}

				case UniFunction.FetchSubset:
				{
					StubSubset subset = ById( c.Selection, c.Id );
					r.LongName = subset.LongName;
					r.RefName = subset.RefName;
					r.User = subset.User;
					r.CType = ( char )subset.Type;
					r.Flags = subset.SaveResult ? ServerConstants.SST_SAVE_RESULT : 0;
					break;
				}

				case UniFunction.AttrGetInfo:
				{
					StubAttributeTable table = database.Dimension( c.Dimension ).Table( c.Id );
					r.Name = table.Name;
					r.Count = table.Fields.Count;
					r.ValuesCount = table.Values.Count( v => v.Value.Count > 0 );
					break;
				}

				case UniFunction.AttrGetFieldInfo:
				{
					StubField field = ById( database.Dimension( c.Dimension ).Table( c.TableId ).Fields, c.Id );
					r.Name = field.Name;
					r.Size = field.Width;
					r.DecimalPlaces = field.Decimals;
					r.CType = field.Type;
					break;
				}

				case UniFunction.AttrGetField:
				case UniFunction.AttrPutField:
				{
					StubDimension dimension = database.Dimension( c.Dimension );
					string element = dimension.Find( Single( c.Elements ) ).Name;
					StubAttributeTable table = dimension.Table( c.TableId );
					StubField field = table.Fields.Find( f => string.Equals( f.Name, c.Name, StringComparison.OrdinalIgnoreCase ) );
					if( field == null )
					{
						throw new StubServerException( VBApiErrorCodes.MDSVBAERR_WRONG_SPEC_ARGUMENT, "Unknown field '" + c.Name + "'" );
					}
					if( c.Function == UniFunction.AttrPutField )
					{
						StubDatabase.SetAttribute( table, element, field.Name, c.SValue );
						dimension.Stamp++;
					}
					else
					{
						Dictionary<string, string> record;
						string value = null;
						if( table.Values.TryGetValue( element, out record ) )
						{
							record.TryGetValue( field.Name, out value );
						}
						r.SValue = value ?? "";
					}
					break;
				}

				case UniFunction.GetCell:
				{
					StubCube cube = database.Cube( c.Cube );
					object value = cube.GetValue( cube.Coordinates( c.Elements ), out r.Flags );
					if( value is double )
					{
						r.NValue = ( double )value;
					}
					else
					{
						r.SValue = ( string )value;
					}
					break;
				}

				case UniFunction.PutCell:
				{
					StubCube cube = database.Cube( c.Cube );
					cube.PutValue( cube.Coordinates( c.Elements ), c.SValue ?? ( object )c.NValue ?? "" );
					break;
				}

				case UniFunction.DeleteCell:
				{
					StubCube cube = database.Cube( c.Cube );
					return cube.PutValue( cube.Coordinates( c.Elements ), null ) ? 0 : CellWasEmpty;
				}

				case UniFunction.GetCommentText:
				{
					StubCube cube = database.Cube( c.Cube );
					string note;
					cube.Notes.TryGetValue( StubCube.Key( cube.Coordinates( c.Elements ) ), out note );
					r.SValue = note;
					break;
				}

				case UniFunction.SetCommentText:
				case UniFunction.DelCommentText:
				{
					StubCube cube = database.Cube( c.Cube );
					cube.PutNote( cube.Coordinates( c.Elements ), c.Function == UniFunction.SetCommentText ? c.SValue : null );
					break;
				}

				case UniFunction.SaveTable:
					database.SaveCube( database.Cube( c.Name ) );
					break;

				case UniFunction.SaveKernel:
					database.SaveStructure();
					break;

				case UniFunction.TableMemRemove:
					database.ReloadCube( database.Cube( c.Name ) );
					break;

				case UniFunction.AllMemRemove:
					StubServer.Unload( database );
					break;

				case UniFunction.RefreshLists:
					// the stand-in keeps no lists beside its data
					break;

				case UniFunction.ExportCube:
					ExportCube( c, database.Cube( c.Cube ) );
					break;

				case UniFunction.ImportCube:
					return ImportCube( c, database.Cube( c.Cube ) );

				default:
					throw new StubServerException( ClientSupportErrorCodes.ECI_NOT_SUPPORTED, "Function not supported: " + c.Function );
			}
			return 0;
		}

		private static T ById<T>( List<T> list, int id )
		{
			if( id < 1 || id > list.Count )
			{
				throw new StubServerException( VBApiErrorCodes.MDSVBAERR_INVAILID_INDEX, "Invalid index " + id );
			}
			return list[ id - 1 ];
		}

		private static string Single( List<string> elements )
		{
			if( elements.Count != 1 )
			{
				throw new StubServerException( ClientSupportErrorCodes.ECI_BAD_PARAM, "One element expected" );
			}
			return elements[ 0 ];
		}

		private static void Describe( IpoItem item, StubElement element )
		{
			item.Name = element.Name;
			item.CType = element.TypeChar;
			item.Level = element.Level;
			item.Flags = ( element.Text ? ServerConstants.MDS_ET_S : element.Consolidated ? ServerConstants.MDS_ET_C : ServerConstants.MDS_ET_N )
				| ( element.Parents.Count > 0 ? ServerConstants.MDS_ET_HASPARENTS : 0 );
		}

		/// <summary>
		/// Answers the items of a list from the 1-based index in the first id on, at most one batch.
		/// </summary>
		private static void Batch( IpoCursor c, List<StubElement> elements )
		{
			foreach( StubElement element in elements.Skip( c.Id - 1 ).Take( ItemBatch ) )
			{
				IpoItem item = new IpoItem();
				Describe( item, element );
				c.Items.Add( item );
			}
		}

		#endregion

		#region Cube files

		private static Encoding FileEncoding( IpoEncoding encoding )
		{
			switch( encoding )
			{
				case IpoEncoding.Utf16:
					return System.Text.Encoding.Unicode;
				case IpoEncoding.Utf8:
					return new UTF8Encoding( false );
				default:
					return System.Text.Encoding.Latin1;
			}
		}

		/// <summary>
		/// Writes a line for each stored base value: the coordinates, then the value; the param holds
		/// the delimiter (low byte) and the decimal separator (second byte).
		/// </summary>
		private static void ExportCube( IpoCursor c, StubCube cube )
		{
			string delimiter = ( ( char )( c.Param & 0xFF ) ).ToString();
			char separator = ( char )( ( c.Param >> 8 ) & 0xFF );
			string decimalSeparator = separator == '\0' ? "." : separator.ToString();
			try
			{
				using( StreamWriter writer = new StreamWriter( c.FileName, false, FileEncoding( c.Encoding ) ) )
				{
					foreach( KeyValuePair<string, object> cell in cube.Cells )
					{
						writer.Write( cell.Key.Replace( "\t", delimiter ) );
						writer.Write( delimiter );
						writer.WriteLine( cell.Value is double
							? ( ( double )cell.Value ).ToString( "R", CultureInfo.InvariantCulture ).Replace( ".", decimalSeparator )
							: cell.Value );
					}
				}
			}
			catch( IOException e )
			{
				throw new StubServerException( ClientSupportErrorCodes.ECI_FILE_OPEN, e.Message );
			}
		}

		/// <summary>
		/// Reads a cube file into the cube; the ids give the file column of each dimension and of the value.
		/// A line that fails goes to the error log; the answer is then the code of the first failure.
		/// </summary>
		private static int ImportCube( IpoCursor c, StubCube cube )
		{
			if( c.Ids.Count != cube.Dimensions.Count + 1 )
			{
				throw new StubServerException( ClientSupportErrorCodes.ECI_BAD_PARAM, "Wrong count of fields" );
			}

			char delimiter = ( char )( c.Param & 0xFF );
			int result = 0;
			string[] lines;
			try
			{
				lines = File.ReadAllLines( c.FileName, FileEncoding( c.Encoding ) );
			}
			catch( IOException e )
			{
				throw new StubServerException( ClientSupportErrorCodes.ECI_FILE_OPEN, e.Message );
			}

			StringBuilder errors = new StringBuilder();
			foreach( string line in lines.Where( l => l.Length > 0 ) )
			{
				try
				{
					string[] fields = line.Split( delimiter );
					if( c.Ids.Any( id => id < 0 || id >= fields.Length ) )
					{
						throw new StubServerException( VBApiErrorCodes.MDSVBAERR_WRONG_DIMCOUNT, "Wrong count of fields" );
					}
					List<string> elements = c.Ids.Take( cube.Dimensions.Count ).Select( id => fields[ id ] ).ToList();
					cube.PutValue( cube.Coordinates( elements ), fields[ c.Ids[ cube.Dimensions.Count ] ] );
				}
				catch( StubServerException e )
				{
					errors.Append( line ).Append( delimiter ).AppendLine( e.Message );
					result = result == 0 ? e.Code : result;
				}
			}

			if( !string.IsNullOrEmpty( c.ErrorLog ) )
			{
				File.WriteAllText( c.ErrorLog, errors.ToString() );
			}
			return result;
		}

		#endregion
	}
}
