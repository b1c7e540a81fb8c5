using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

using Torvodex.Alea.NetAPI;

namespace Alea.NetAPI.Tests
{
	/// <summary>
	/// Gives each test its own copy of the tests' database, in a folder that ALEA_DATA names.
	/// </summary>
	internal static class TestDatabase
	{
		/// <summary>
		/// A new folder for each run keeps runs from sharing database files.
		/// </summary>
		public static readonly string Folder = Path.Combine( Path.GetTempPath(), "alea-tests-" + Guid.NewGuid().ToString( "N" ) );

		/// <summary>
		/// This runs before any member is first used, so ALEA_DATA is set before Session creates a
		/// store.
		/// </summary>
		static TestDatabase()
		{
			Directory.CreateDirectory( Folder );
			Environment.SetEnvironmentVariable( "ALEA_DATA", Folder );
		}

		/// <summary>
		/// Copies Test.xml to &lt;name&gt;.xml, with the operating-system user added to its users.
		/// </summary>
		public static string Copy( string name )
		{
			XDocument document = XDocument.Load( Path.Combine( AppContext.BaseDirectory, "data", "Test.xml" ) );
			document.Root.AddFirst( new XElement( "User", new XAttribute( "Name", Environment.UserName ), new XAttribute( "Password", "os" ) ) );
			string path = FilePath( name );
			document.Save( path );
			return path;
		}

		public static string FilePath( string name )
		{
			return Path.Combine( Folder, name + ".xml" );
		}

		/// <summary>
		/// Copies the database, named after the calling test, and opens it as admin in a new store.
		/// </summary>
		public static IServer Open( [CallerMemberName] string name = null )
		{
			// Naming the copy after the calling test gives each test its own file, so writes never
			// carry across tests.
			Copy( name );
			return Session( "localhost/" + name );
		}

		/// <summary>
		/// Opens a further session, in a new store, on a database that is already open.
		/// </summary>
		public static IServer Session( string serverDatabaseName )
		{
			IServer server = new AleaNetApiConstructor().CreateStore().CreateServer( serverDatabaseName );
			// These credentials have to exist in Test.xml.
			server.Connect( "admin", "secret" );
			return server;
		}
	}
}
