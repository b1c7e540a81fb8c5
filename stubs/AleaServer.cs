// STAND-IN: an in-process replacement of the Alea OLAP server, behind the stand-in client APIs
// AleaApi and Ipo. It is not the vendor's server: it serves one plain XML file per database
// (<name>.xml in the folder named by ALEA_DATA, else data/ beside the assembly) under the host
// "localhost", and does the server's work on that data in memory.
namespace Torvodex.Alea.NetAPI.Flat
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Xml.Linq;

	using Torvodex.Alea.ErrorCodes;
	using Torvodex.Alea.ServerApi;

	/// <summary>
	/// An error of the stand-in server; its code is what the client API answers.
	/// </summary>
	internal class StubServerException : Exception
	{
		public readonly int Code;

		public StubServerException( int code, string message ) : base( message )
		{
			Code = code;
		}

		public StubServerException( VBApiErrorCodes code, string message ) : this( ( int )code, message )
		{
		}

		public StubServerException( ClientSupportErrorCodes code, string message ) : this( ( int )code, message )
		{
		}
	}

	internal class StubElement
	{
		public string Name;
		public bool Text;
		public readonly List<StubElement> Children = new List<StubElement>();
		public readonly List<double> Weights = new List<double>();
		public readonly List<StubElement> Parents = new List<StubElement>();

		public bool Consolidated
		{
			get { return Children.Count > 0; }
		}

		public char TypeChar
		{
			get { return Text ? 'S' : Consolidated ? 'C' : 'N'; }
		}

		public int Level
		{
			get { return Consolidated ? 1 + Children.Max( c => c.Level ) : 0; }
		}

		/// <summary>
		/// The base elements under this one, each with the product of the weights on its paths, summed over the paths.
		/// </summary>
		public Dictionary<string, double> BaseWeights()
		{
			Dictionary<string, double> weights = new Dictionary<string, double>( StringComparer.OrdinalIgnoreCase );
			if( !Consolidated )
			{
				weights[ Name ] = 1;
			}
			for( int i = 0; i < Children.Count; i++ )
			{
				foreach( KeyValuePair<string, double> pair in Children[ i ].BaseWeights() )
				{
					double sum;
					weights.TryGetValue( pair.Key, out sum );
					weights[ pair.Key ] = sum + Weights[ i ] * pair.Value;
				}
			}
			return weights;
		}
	}

	internal class StubField
	{
		public string Name;
		public char Type;
		public int Width;
		public int Decimals;
	}

	internal class StubAttributeTable
	{
		public string Name;
		public readonly List<StubField> Fields = new List<StubField>();
		// element name -> field name -> value as text
		public readonly Dictionary<string, Dictionary<string, string>> Values =
			new Dictionary<string, Dictionary<string, string>>( StringComparer.OrdinalIgnoreCase );
	}

	internal class StubSubset
	{
		public string RefName;
		public string LongName;
		public string User;
		public int Type;
		public bool SaveResult;
		public readonly List<string> Elements = new List<string>();
	}

	internal class StubDimension
	{
		public string Name;
		public string DataAccessCube;
		public int Stamp = 1;
		public readonly List<StubElement> Elements = new List<StubElement>();
		public readonly List<StubAttributeTable> Tables = new List<StubAttributeTable>();
		public readonly List<StubSubset> Subsets = new List<StubSubset>();

		public StubElement Find( string name )
		{
			StubElement element = Elements.Find( e => string.Equals( e.Name, name, StringComparison.OrdinalIgnoreCase ) );
			if( element == null )
			{
				throw new StubServerException( VBApiErrorCodes.MDSVBAERR_WRONG_SPEC_ARGUMENT,
					"Unknown element '" + name + "' in dimension '" + Name + "'" );
			}
			return element;
		}

		public StubAttributeTable Table( int id )
		{
			if( id < 1 || id > Tables.Count )
			{
				throw new StubServerException( VBApiErrorCodes.MDSVBAERR_UNKNOWN_TABLE, "Unknown attribute table" );
			}
			return Tables[ id - 1 ];
		}
	}

	internal class StubCube
	{
		public string Name;
		public bool Visible;
		public int Stamp = 1;
		public readonly List<StubDimension> Dimensions = new List<StubDimension>();
		// coordinates joined by tabs -> double or string
		public readonly Dictionary<string, object> Cells = new Dictionary<string, object>( StringComparer.OrdinalIgnoreCase );
		public readonly Dictionary<string, string> Notes = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
		// consolidated values computed since the last write
		public readonly Dictionary<string, object> Calculated = new Dictionary<string, object>( StringComparer.OrdinalIgnoreCase );

		public StubElement[] Coordinates( IList<string> elements )
		{
			if( elements.Count != Dimensions.Count )
			{
				throw new StubServerException( VBApiErrorCodes.MDSVBAERR_WRONG_DIMCOUNT, "Wrong count of elements" );
			}
			StubElement[] coordinates = new StubElement[ elements.Count ];
			for( int i = 0; i < coordinates.Length; i++ )
			{
				coordinates[ i ] = Dimensions[ i ].Find( elements[ i ] );
			}
			return coordinates;
		}

		public static string Key( StubElement[] coordinates )
		{
			return string.Join( "\t", coordinates.Select( e => e.Name ) );
		}

		/// <summary>
		/// Gets a cell value (null if the cell has none) and its CS_ flags; a consolidated cell is the weighted sum of the base cells under it.
		/// </summary>
		public object GetValue( StubElement[] coordinates, out int flags )
		{
			bool text = coordinates.Any( e => e.Text );
			bool consolidated = coordinates.Any( e => e.Consolidated );
			string key = Key( coordinates );
			object value;

			flags = text ? ServerConstants.CS_STRING : ServerConstants.CS_NUMERIC;
			if( !consolidated )
			{
				Cells.TryGetValue( key, out value );
			}
			else
			{
				flags |= ServerConstants.CS_CONSOLIDATED;
				if( text )
				{
					value = null;
				}
				else if( !Calculated.TryGetValue( key, out value ) )
				{
					value = Consolidate( coordinates );
					Calculated[ key ] = value;
				}
			}

			if( value == null )
			{
				flags |= ServerConstants.CS_MISSING;
			}
			return value;
		}

		private object Consolidate( StubElement[] coordinates )
		{
			Dictionary<string, double>[] weights = coordinates.Select( e => e.BaseWeights() ).ToArray();
			double sum = 0;
			bool found = false;
			foreach( KeyValuePair<string, object> cell in Cells )
			{
				if( !( cell.Value is double ) )
				{
					continue;
				}
				string[] names = cell.Key.Split( '\t' );
				double weight = 1;
				for( int i = 0; i < names.Length && weight != 0; i++ )
				{
					double w;
					weight = weights[ i ].TryGetValue( names[ i ], out w ) ? weight * w : 0;
				}
				if( weight != 0 )
				{
					sum += weight * ( double )cell.Value;
					found = true;
				}
			}
			return found ? ( object )sum : null;
		}

		/// <summary>
		/// Writes (or, with null, deletes) a base cell; returns false when a deleted cell held nothing.
		/// </summary>
		public bool PutValue( StubElement[] coordinates, object value )
		{
			if( coordinates.Any( e => e.Consolidated ) )
			{
				throw new StubServerException( ClientSupportErrorCodes.ECI_BAD_PARAM, "A consolidated cell cannot be written" );
			}

			if( value != null )
			{
				if( coordinates.Any( e => e.Text ) )
				{
					value = Convert.ToString( value, CultureInfo.InvariantCulture );
				}
				else if( value is string )
				{
					double number;
					if( !double.TryParse( ( string )value, NumberStyles.Float, CultureInfo.InvariantCulture, out number ) )
					{
						throw new StubServerException( VBApiErrorCodes.MDSVBAERR_COERCE_ERROR, "Not a number: " + value );
					}
					value = number;
				}
			}

			string key = Key( coordinates );
			bool existed = Cells.Remove( key );
			if( value != null )
			{
				Cells[ key ] = value;
			}
			Calculated.Clear();
			Stamp++;
			return existed || value != null;
		}

		public void PutNote( StubElement[] coordinates, string note )
		{
			if( note == null )
			{
				Notes.Remove( Key( coordinates ) );
			}
			else
			{
				Notes[ Key( coordinates ) ] = note;
			}
			Stamp++;
		}
	}

	/// <summary>
	/// A database of the stand-in server, read from and saved to its XML file.
	/// </summary>
	internal class StubDatabase
	{
		public string Name;
		public string Path;
		public readonly Dictionary<string, string> Users = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
		public string[] Cos = new string[ 4 ];
		public readonly List<StubDimension> Dimensions = new List<StubDimension>();
		public readonly List<StubCube> Cubes = new List<StubCube>();

		#region Loading

		public static StubDatabase Load( string name, string path )
		{
			XElement root = XDocument.Load( path ).Root;
			StubDatabase database = new StubDatabase();
			database.Name = name;
			database.Path = path;

			foreach( XElement user in root.Elements( "User" ) )
			{
				database.Users[ ( string )user.Attribute( "Name" ) ] = ( string )user.Attribute( "Password" ) ?? "";
			}

			XElement cos = root.Element( "Cos" );
			if( cos != null )
			{
				database.Cos = new string[] { ( string )cos.Attribute( "ConnectionString" ), ( string )cos.Attribute( "ProviderType" ),
					( string )cos.Attribute( "Project" ), ( string )cos.Attribute( "Apm" ) };
			}

			foreach( XElement x in root.Elements( "Dimension" ) )
			{
				database.Dimensions.Add( LoadDimension( x ) );
			}

			foreach( XElement x in root.Elements( "Cube" ) )
			{
				database.Cubes.Add( database.LoadCube( x ) );
			}
			return database;
		}

		private static StubDimension LoadDimension( XElement x )
		{
			StubDimension dimension = new StubDimension();
			dimension.Name = ( string )x.Attribute( "Name" );
			dimension.DataAccessCube = ( string )x.Attribute( "DataAccessCube" ) ?? "";
			foreach( XElement element in x.Elements( "Element" ) )
			{
				LoadElement( dimension, element, null );
			}

			foreach( XElement t in x.Elements( "AttributeTable" ) )
			{
				StubAttributeTable table = new StubAttributeTable();
				table.Name = ( string )t.Attribute( "Name" );
				foreach( XElement f in t.Elements( "Field" ) )
				{
					StubField field = new StubField();
					field.Name = ( string )f.Attribute( "Name" );
					field.Type = ( ( string )f.Attribute( "Type" ) )[ 0 ];
					field.Width = ( int? )f.Attribute( "Width" ) ?? 0;
					field.Decimals = ( int? )f.Attribute( "Decimals" ) ?? 0;
					table.Fields.Add( field );
				}
				foreach( XElement v in t.Elements( "Value" ) )
				{
					SetAttribute( table, ( string )v.Attribute( "Element" ), ( string )v.Attribute( "Field" ), v.Value );
				}
				dimension.Tables.Add( table );
			}

			foreach( XElement s in x.Elements( "Subset" ) )
			{
				StubSubset subset = new StubSubset();
				subset.RefName = ( string )s.Attribute( "RefName" );
				subset.LongName = ( string )s.Attribute( "LongName" ) ?? subset.RefName;
				subset.User = ( string )s.Attribute( "User" ) ?? "";
				subset.Type = ( int? )s.Attribute( "Type" ) ?? ServerConstants.SST_PUBLIC;
				subset.SaveResult = ( bool? )s.Attribute( "SaveResult" ) ?? false;
				subset.Elements.AddRange( s.Elements( "Element" ).Select( e => ( string )e.Attribute( "Name" ) ) );
				dimension.Subsets.Add( subset );
			}
			return dimension;
		}

		/// <summary>
		/// Reads an element in nesting order; a name met again is the same element under a further parent.
		/// </summary>
		private static void LoadElement( StubDimension dimension, XElement x, StubElement parent )
		{
			string name = ( string )x.Attribute( "Name" );
			StubElement element = dimension.Elements.Find( e => string.Equals( e.Name, name, StringComparison.OrdinalIgnoreCase ) );
			if( element == null )
			{
				element = new StubElement();
				element.Name = name;
				element.Text = ( string )x.Attribute( "Type" ) == "Text";
				dimension.Elements.Add( element );
			}
			if( parent != null )
			{
				parent.Children.Add( element );
				parent.Weights.Add( ( double? )x.Attribute( "Weight" ) ?? 1.0 );
				element.Parents.Add( parent );
			}
			foreach( XElement child in x.Elements( "Element" ) )
			{
				LoadElement( dimension, child, element );
			}
		}

		public static void SetAttribute( StubAttributeTable table, string element, string field, string value )
		{
			Dictionary<string, string> record;
			if( !table.Values.TryGetValue( element, out record ) )
			{
				record = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
				table.Values[ element ] = record;
			}
			if( value == null )
			{
				record.Remove( field );
			}
			else
			{
				record[ field ] = value;
			}
		}

		private StubCube LoadCube( XElement x )
		{
			StubCube cube = new StubCube();
			cube.Name = ( string )x.Attribute( "Name" );
			cube.Visible = ( bool? )x.Attribute( "Visible" ) ?? true;
			foreach( string name in ( ( string )x.Attribute( "Dimensions" ) ).Split( '|' ) )
			{
				cube.Dimensions.Add( Dimension( name ) );
			}
			foreach( XElement c in x.Elements( "Cell" ) )
			{
				StubElement[] coordinates = cube.Coordinates( ( ( string )c.Attribute( "Elements" ) ).Split( '|' ) );
				if( c.Attribute( "Value" ) != null )
				{
					cube.Cells[ StubCube.Key( coordinates ) ] = ( double )c.Attribute( "Value" );
				}
				else if( c.Attribute( "Text" ) != null )
				{
					cube.Cells[ StubCube.Key( coordinates ) ] = ( string )c.Attribute( "Text" );
				}
				if( c.Attribute( "Note" ) != null )
				{
					cube.Notes[ StubCube.Key( coordinates ) ] = ( string )c.Attribute( "Note" );
				}
			}
			return cube;
		}

		#endregion

		#region Look-up

		public StubDimension Dimension( string name )
		{
			StubDimension dimension = Dimensions.Find( d => string.Equals( d.Name, name, StringComparison.OrdinalIgnoreCase ) );
			if( dimension == null )
			{
				throw new StubServerException( VBApiErrorCodes.MDSVBAERR_UNKNOWN_DIMENSION, "Unknown dimension '" + name + "'" );
			}
			return dimension;
		}

		public StubCube Cube( string name )
		{
			StubCube cube = Cubes.Find( c => string.Equals( c.Name, name, StringComparison.OrdinalIgnoreCase ) );
			if( cube == null )
			{
				throw new StubServerException( VBApiErrorCodes.MDSVBAERR_UNKNOWN_TABLE, "Unknown cube '" + name + "'" );
			}
			return cube;
		}

		#endregion

		#region Saving and clearing

		private static XElement CubeElement( XDocument document, StubCube cube )
		{
			return document.Root.Elements( "Cube" ).First( c => string.Equals( ( string )c.Attribute( "Name" ), cube.Name, StringComparison.OrdinalIgnoreCase ) );
		}

		/// <summary>
		/// Writes the cube's cells and notes into the database file.
		/// </summary>
		public void SaveCube( StubCube cube )
		{
			XDocument document = XDocument.Load( Path );
			XElement x = CubeElement( document, cube );
			x.Elements( "Cell" ).Remove();
			foreach( string key in cube.Cells.Keys.Union( cube.Notes.Keys, StringComparer.OrdinalIgnoreCase ) )
			{
				XElement cell = new XElement( "Cell", new XAttribute( "Elements", key.Replace( '\t', '|' ) ) );
				object value;
				string note;
				if( cube.Cells.TryGetValue( key, out value ) )
				{
					cell.Add( new XAttribute( value is string ? "Text" : "Value", value ) );
				}
				if( cube.Notes.TryGetValue( key, out note ) )
				{
					cell.Add( new XAttribute( "Note", note ) );
				}
				x.Add( cell );
			}
			document.Save( Path );
		}

		/// <summary>
		/// Writes the structural state, the attribute values, into the database file.
		/// </summary>
		public void SaveStructure()
		{
			XDocument document = XDocument.Load( Path );
			foreach( XElement d in document.Root.Elements( "Dimension" ) )
			{
				StubDimension dimension = Dimension( ( string )d.Attribute( "Name" ) );
				foreach( XElement t in d.Elements( "AttributeTable" ) )
				{
					StubAttributeTable table = dimension.Tables.First( a => a.Name == ( string )t.Attribute( "Name" ) );
					t.Elements( "Value" ).Remove();
					foreach( KeyValuePair<string, Dictionary<string, string>> record in table.Values )
					{
						foreach( KeyValuePair<string, string> value in record.Value )
						{
							t.Add( new XElement( "Value", new XAttribute( "Element", record.Key ), new XAttribute( "Field", value.Key ), value.Value ) );
						}
					}
				}
			}
			document.Save( Path );
		}

		/// <summary>
		/// Drops the cube from memory: it is read again from the database file.
		/// </summary>
		public void ReloadCube( StubCube cube )
		{
			XElement x = CubeElement( XDocument.Load( Path ), cube );
			Cubes[ Cubes.IndexOf( cube ) ] = LoadCube( x );
		}

		#endregion
	}

	/// <summary>
	/// The stand-in server's state: the loaded databases, the client slots, the sessions and the tickets.
	/// </summary>
	internal static class StubServer
	{
		public const string Host = "localhost";

		public static readonly object SyncRoot = new object();

		private static readonly Dictionary<string, StubDatabase> _databases = new Dictionary<string, StubDatabase>( StringComparer.OrdinalIgnoreCase );
		private static readonly HashSet<int> _slots = new HashSet<int>();
		private static readonly Dictionary<int, StubSession> _sessions = new Dictionary<int, StubSession>();
		private static readonly Dictionary<string, StubSession> _tickets = new Dictionary<string, StubSession>();
		private static int _lastSlot;
		private static int _lastHandle;

		public static string DataFolder
		{
			get
			{
				return Environment.GetEnvironmentVariable( "ALEA_DATA" ) ??
					System.IO.Path.Combine( AppContext.BaseDirectory, "data" );
			}
		}

		/// <summary>
		/// Gets the names "localhost/database" of the database files.
		/// </summary>
		public static IEnumerable<string> DatabaseNames()
		{
			if( !Directory.Exists( DataFolder ) )
			{
				return Enumerable.Empty<string>();
			}
			return Directory.GetFiles( DataFolder, "*.xml" ).OrderBy( f => f, StringComparer.Ordinal )
				.Select( f => Host + "/" + System.IO.Path.GetFileNameWithoutExtension( f ) );
		}

		/// <summary>
		/// Gets the database of a "Server/Database" name, loaded once on first use.
		/// </summary>
		public static StubDatabase Database( string serverDatabaseName )
		{
			string[] parts = ( serverDatabaseName ?? "" ).Split( '/', '\\' );
			string path = parts.Length == 2 ? System.IO.Path.Combine( DataFolder, parts[ 1 ] + ".xml" ) : null;
			if( path == null || !string.Equals( parts[ 0 ], Host, StringComparison.OrdinalIgnoreCase ) || !File.Exists( path ) )
			{
				throw new StubServerException( ClientSupportErrorCodes.ECI_BADSRVNM, "Unknown server or database '" + serverDatabaseName + "'" );
			}

			StubDatabase database;
			if( !_databases.TryGetValue( path, out database ) )
			{
				database = StubDatabase.Load( parts[ 1 ], path );
				_databases[ path ] = database;
			}
			return database;
		}

		/// <summary>
		/// Drops a database from memory: the next access reads its file again.
		/// </summary>
		public static void Unload( StubDatabase database )
		{
			_databases.Remove( database.Path );
		}

		public static int OpenSlot()
		{
			_slots.Add( ++_lastSlot );
			return _lastSlot;
		}

		public static void CloseSlot( int clientSlot )
		{
			CheckSlot( clientSlot );
			_slots.Remove( clientSlot );
			foreach( int handle in _sessions.Where( s => s.Value.ClientSlot == clientSlot ).Select( s => s.Key ).ToList() )
			{
				_sessions.Remove( handle );
			}
		}

		public static void CheckSlot( int clientSlot )
		{
			if( !_slots.Contains( clientSlot ) )
			{
				throw new StubServerException( ClientSupportErrorCodes.ECI_SLOT, "Invalid client slot" );
			}
		}

		/// <summary>
		/// Logs a user in; returns the new session's handle.
		/// </summary>
		public static int Connect( int clientSlot, string serverDatabaseName, string user, string password )
		{
			CheckSlot( clientSlot );
			StubDatabase database = Database( serverDatabaseName );
			string expected;
			if( user == null || !database.Users.TryGetValue( user, out expected ) || ( password != null && password != expected ) )
			{
				throw new StubServerException( ClientSupportErrorCodes.ECI_AUTH_FAILS, "Authentication failed" );
			}
			return AddSession( new StubSession( clientSlot, serverDatabaseName, user ) );
		}

		public static int ConnectTicket( int clientSlot, string serverDatabaseName, string ticket )
		{
			CheckSlot( clientSlot );
			StubDatabase database = Database( serverDatabaseName );
			StubSession session;
			if( ticket == null || !_tickets.TryGetValue( ticket, out session ) || Database( session.ServerDatabaseName ) != database )
			{
				throw new StubServerException( ClientSupportErrorCodes.ECI_AUTH_FAILS, "Invalid ticket" );
			}
			return AddSession( new StubSession( clientSlot, serverDatabaseName, session.User ) );
		}

		private static int AddSession( StubSession session )
		{
			_sessions[ ++_lastHandle ] = session;
			return _lastHandle;
		}

		public static bool Disconnect( int clientSlot, int serverHandle )
		{
			return Session( serverHandle ).ClientSlot == clientSlot && _sessions.Remove( serverHandle );
		}

		public static string Ticket( int clientSlot, int serverHandle )
		{
			CheckSlot( clientSlot );
			StubSession session = Session( serverHandle );
			string ticket = Guid.NewGuid().ToString( "N" );
			_tickets[ ticket ] = session;
			return ticket;
		}

		public static StubSession Session( int serverHandle )
		{
			StubSession session;
			if( !_sessions.TryGetValue( serverHandle, out session ) )
			{
				throw new StubServerException( ClientSupportErrorCodes.ECI_NOCONNECT, "Not connected" );
			}
			return session;
		}
	}

	internal class StubSession
	{
		public readonly int ClientSlot;
		public readonly string ServerDatabaseName;
		public readonly string User;

		public StubSession( int clientSlot, string serverDatabaseName, string user )
		{
			ClientSlot = clientSlot;
			ServerDatabaseName = serverDatabaseName;
			User = user;
		}

		public StubDatabase Database
		{
			get { return StubServer.Database( ServerDatabaseName ); }
		}
	}
}
