// STAND-IN: the flat client API of the Alea server (client slots, log-in, tickets, COS information,
// the list of server databases, XML requests), written for this library's calls against the
// in-process stand-in server in StubServer. It is not the vendor's client library.
namespace Torvodex.Alea.NetAPI.Flat
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Xml;

	using Torvodex.Alea.ErrorCodes;
	using Torvodex.Alea.ServerApi;

	internal static class AleaApi
	{
		/// <summary>
		/// Creates the exception that the API throws from calls that return nothing.
		/// </summary>
		public delegate object ExceptionFactory( string message, int aleaErrorCode );

		private static ExceptionFactory _createException;

		[ThreadStatic]
		private static int _lastError;

		public static void InitClassFactory( ExceptionFactory createException )
		{
			_createException = createException;
		}

		/// <summary>
		/// Gets the error code of the last call that failed on this thread.
		/// </summary>
		public static int LastError()
		{
			return _lastError;
		}

		#region Calls

		/// <summary>
		/// Runs a call that answers a value; a failure answers the default and sets <see cref="LastError"/>.
		/// </summary>
		private static T Run<T>( Func<T> call )
		{
			lock( StubServer.SyncRoot )
			{
				try
				{
					_lastError = 0;
					return call();
				}
				catch( StubServerException e )
				{
					_lastError = e.Code;
					return default( T );
				}
			}
		}

		/// <summary>
		/// Runs a call that answers nothing; a failure throws the exception of the class factory.
		/// </summary>
		private static void Run( Action call )
		{
			lock( StubServer.SyncRoot )
			{
				try
				{
					call();
				}
				catch( StubServerException e )
				{
					_lastError = e.Code;
					throw ( Exception )_createException( e.Message, e.Code );
				}
			}
		}

		#endregion

		#region Client slots and sessions

		public static int ClientOpen()
		{
			return Run( StubServer.OpenSlot );
		}

		public static void ClientClose( int clientSlot )
		{
			Run( () => StubServer.CloseSlot( clientSlot ) );
		}

		/// <summary>
		/// Gets the "Server/Database" names that the server serves.
		/// </summary>
		public static string[] ServerList( int clientSlot )
		{
			string[] names = null;
			Run( () =>
			{
				StubServer.CheckSlot( clientSlot );
				names = StubServer.DatabaseNames().ToArray();
			} );
			return names;
		}

		public static int ServerConnect( int clientSlot, string serverDatabaseName, string userName, string password )
		{
			return Run( () => StubServer.Connect( clientSlot, serverDatabaseName, userName, password ?? "" ) );
		}

		/// <summary>
		/// Logs in with a ticket of an open session.
		/// </summary>
		public static int ServerConnect( int clientSlot, string serverDatabaseName, string ticket )
		{
			return Run( () => StubServer.ConnectTicket( clientSlot, serverDatabaseName, ticket ) );
		}

		/// <summary>
		/// Logs in as the operating-system user.
		/// </summary>
		public static int ServerConnect( int clientSlot, string serverDatabaseName )
		{
			return Run( () => StubServer.Connect( clientSlot, serverDatabaseName, Environment.UserName, null ) );
		}

		public static bool ServerDisconnect( int clientSlot, int serverHandle )
		{
			return Run( () => StubServer.Disconnect( clientSlot, serverHandle ) );
		}

		public static string ServerGetTicket( int clientSlot, int serverHandle )
		{
			return Run( () => StubServer.Ticket( clientSlot, serverHandle ) );
		}

		public static void ServerGetCosInformation( int clientSlot, string serverDatabaseName,
			ref string cryptedConnectionString, ref string providerType, ref string project, ref string apm )
		{
			string[] cos = null;
			Run( () =>
			{
				StubServer.CheckSlot( clientSlot );
				cos = StubServer.Database( serverDatabaseName ).Cos;
			} );
			cryptedConnectionString = cos[ 0 ];
			providerType = cos[ 1 ];
			project = cos[ 2 ];
			apm = cos[ 3 ];
		}

		#endregion

		#region XML requests

		/// <summary>
		/// Sends an <c>Alea:Request</c> to the server and answers its reply; null when the request is no valid XML.
		/// </summary>
		public static byte[] XmlRequest( int clientSlot, int serverHandle, MemoryStream input )
		{
			return Run( () =>
			{
				StubServer.CheckSlot( clientSlot );
				StubDatabase database = StubServer.Session( serverHandle ).Database;

				XmlDocument request = new XmlDocument();
				try
				{
					request.Load( new MemoryStream( input.ToArray() ) );
				}
				catch( XmlException e )
				{
					throw new StubServerException( ClientSupportErrorCodes.ECI_INVALID_XML, e.Message );
				}
				XmlElement root = request.DocumentElement;
				if( root.LocalName != AX.ALEAREQUESTLTAG || root.NamespaceURI != AX.ALEAURI )
				{
					throw new StubServerException( ClientSupportErrorCodes.ECI_INVALID_XML, "No Alea:Request" );
				}

				XmlDocument answer = new XmlDocument();
				XmlElement document = answer.CreateElement( AX.DOCUMENTTAG, AX.ALEAURI );
				answer.AppendChild( document );
				foreach( string attribute in new string[] { AX.CLASSATTR, AX.METHODATTR, AX.REQUESTIDATTR } )
				{
					document.SetAttribute( attribute, root.GetAttribute( attribute ) );
				}

				XmlNamespaceManager namespaces = new XmlNamespaceManager( request.NameTable );
				namespaces.AddNamespace( AX.ALEAPREFIX, AX.ALEAURI );
				XmlElement batch = ( XmlElement )root.SelectSingleNode( AX.CELLBATCHTAG, namespaces );
				if( root.GetAttribute( AX.CLASSATTR ) == AX.CUBECLASS && root.GetAttribute( AX.METHODATTR ) == AX.IMPORTCELLSMETHOD && batch != null )
				{
					try
					{
						XmlElement result = answer.CreateElement( AX.RETURNTAG, AX.ALEAURI );
						result.InnerText = ImportCells( database, batch );
						document.AppendChild( result );
					}
					catch( StubServerException e )
					{
						AppendError( document, e.Code, e.Message );
					}
				}
				else
				{
					AppendError( document, ( int )ClientSupportErrorCodes.ECI_NOT_SUPPORTED, "Request not supported" );
				}

				MemoryStream output = new MemoryStream();
				answer.Save( output );
				return output.ToArray();
			} );
		}

		private static void AppendError( XmlElement document, int code, string message )
		{
			XmlElement error = document.OwnerDocument.CreateElement( AX.ERRORTAG, AX.ALEAURI );
			error.SetAttribute( AX.ERRORIDATTR, code.ToString( CultureInfo.InvariantCulture ) );
			error.InnerText = message;
			document.AppendChild( error );
		}

		/// <summary>
		/// Writes a <c>CellBatch</c>: one line a cell, its coordinates, its value and an optional note, tab separated.
		/// Answers the lines that failed, each with the reason.
		/// </summary>
		private static string ImportCells( StubDatabase database, XmlElement batch )
		{
			StubCube cube = database.Cube( batch.GetAttribute( AX.CUBEATTR ) );
			bool breakOnError = batch.GetAttribute( AX.BREAKONERRORATTR ) == AX.TRUEATTRVAL;
			StringBuilder errors = new StringBuilder();

			foreach( string line in batch.InnerText.Split( '\n' ) )
			{
				if( line.Length == 0 )
				{
					continue;
				}
				try
				{
					string[] fields = line.Split( '\t' );
					int count = cube.Dimensions.Count;
					if( fields.Length < count + 1 || fields.Length > count + 2 )
					{
						throw new StubServerException( VBApiErrorCodes.MDSVBAERR_WRONG_DIMCOUNT, "Wrong count of fields" );
					}
					StubElement[] coordinates = cube.Coordinates( fields.Take( count ).ToList() );

					string value = fields[ count ];
					if( value == AX.DELETE_TOKEN )
					{
						cube.PutValue( coordinates, null );
					}
					else if( value.StartsWith( AX.ADDITIVE_PREFIX, StringComparison.Ordinal ) )
					{
						object old;
						cube.Cells.TryGetValue( StubCube.Key( coordinates ), out old );
						cube.PutValue( coordinates, ( old as double? ?? 0 ) + ParseNumber( value.Substring( AX.ADDITIVE_PREFIX.Length ) ) );
					}
					else if( value.Length > 0 )
					{
						cube.PutValue( coordinates, Unquote( value ) );
					}

					if( fields.Length == count + 2 )
					{
						string note = fields[ count + 1 ];
						cube.PutNote( coordinates, note == AX.DELETE_TOKEN ? null : Unquote( note ) );
					}
				}
				catch( StubServerException e )
				{
					errors.Append( line ).Append( '\t' ).Append( e.Message ).Append( '\n' );
					if( breakOnError )
					{
						break;
					}
				}
			}
			return errors.ToString();
		}

		private static double ParseNumber( string text )
		{
			double number;
			if( !double.TryParse( text, NumberStyles.Float, CultureInfo.InvariantCulture, out number ) )
			{
				throw new StubServerException( VBApiErrorCodes.MDSVBAERR_COERCE_ERROR, "Not a number: " + text );
			}
			return number;
		}

		/// <summary>
		/// Removes the quotes around a field and decodes its escapes (^t ^n ^r ^^). An unquoted
		/// value is a number for a numeric cell (see <see cref="StubCube.PutValue"/>).
		/// </summary>
		private static string Unquote( string field )
		{
			if( field.Length >= 2 && field[ 0 ] == '"' && field[ field.Length - 1 ] == '"' )
			{
				field = field.Substring( 1, field.Length - 2 );
			}
			StringBuilder text = new StringBuilder();
			for( int i = 0; i < field.Length; i++ )
			{
				if( field[ i ] == AX.ESCAPE_CHAR && i + 1 < field.Length )
				{
					char c = field[ ++i ];
					text.Append( c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c );
				}
				else
				{
					text.Append( field[ i ] );
				}
			}
			return text.ToString();
		}

		#endregion
	}
}
