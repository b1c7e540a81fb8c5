using System;
using System.IO;
using System.Xml.Linq;

using Torvodex.Alea.NetAPI;

namespace Alea.NetAPI.Tests
{
	/// <summary>
	/// Gives each test its own copy of the tests' database, in a folder that ALEA_DATA names.
	/// </summary>
	internal static class TestDatabase
	{
		public static readonly string Folder = Path.Combine( Path.GetTempPath(), "alea-tests-" + Guid.NewGuid().ToString( "N" ) );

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
		/// Copies the database and opens it as admin in a new store.
		/// </summary>
		public static IServer Open( string name )
		{
			Copy( name );
			IServer server = new AleaNetApiConstructor().CreateStore().CreateServer( "localhost/" + name );
			server.Connect( "admin", "secret" );
			return server;
		}
	}
}
