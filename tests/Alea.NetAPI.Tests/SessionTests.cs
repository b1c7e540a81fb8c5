/*
 * Tests the store's list of servers, and how a server logs in, fails to log in, reports facts, and
 * handles save, refresh and clear. The database copies include the operating-system user, which
 * TestDatabase.Copy adds. Disposing a store also disposes its servers, and each test ends by
 * disposing the store it opened.
 */
using System;
using System.IO;
using System.Linq;

using Torvodex.Alea.NetAPI;
using Xunit;

namespace Alea.NetAPI.Tests
{
	public class SessionTests
	{
		[Fact]
		public void StoreCreatesListsAndDisposesServers()
		{
			TestDatabase.Copy( "Sessions" );
			IStore store = new AleaNetApiConstructor().CreateStore();
			IServer created = store.CreateServer( "localhost/Sessions" );
			created.Connect( "admin", "secret" );
			// Refresh is available on IServers2, hence the cast.
			IServers2 servers = ( IServers2 )store.Servers;
			servers.Refresh();

			// Lookup ignores case and returns the instance that is already connected.
			Assert.Same( created, servers[ "LOCALHOST/sessions" ] );
			Assert.Equal( 1, servers.Names.Count( n => n == "localhost/Sessions" ) );
			TestDatabase.Copy( "Listed" );
			// Refresh also picks up a database file copied after the store was created.
			servers.Refresh();
			Assert.Equal( "Listed", servers[ "localhost/Listed" ].DatabaseName );

			store.Dispose();
			Assert.True( store.IsDisposed );
			Assert.True( created.IsDisposed );
			Assert.Equal( 0, store.Servers.Count );
			Assert.Throws<AleaException>( () => servers[ "localhost/Sessions" ] );
		}

		[Fact]
		public void LogInByPasswordOsUserTicketAndHandle()
		{
			IServer first = TestDatabase.Open( "LogIn" );
			Assert.True( first.IsConnected );

			IServer byTicket = first.Store.CreateServer( "localhost/LogIn" );
			// The ticket from a connected session logs a second server in to the same database.
			byTicket.ConnectTicket( first.Ticket );
			Assert.Equal( 2, byTicket.Cubes.Count );

			IServer osUser = first.Store.CreateServer( "localhost/LogIn" );
			// Without credentials, the operating-system user logs in; Copy added this user to the
			// database.
			osUser.Connect();
			Assert.True( osUser.IsConnected );

			IServer shared = first.Store.CreateServer( "localhost/LogIn" );
			// This server shares the first server's handle, and disconnecting it leaves the first
			// one usable.
			shared.Connect( first.ServerHandle, false );
			Assert.Equal( 3, shared.Dimensions.Count );
			Assert.True( shared.Disconnect() );
			Assert.False( shared.IsConnected );
			Assert.Equal( 3, first.Dimensions.Count );

			Assert.True( first.Disconnect() );
			Assert.False( first.IsConnected );
			first.Store.Dispose();
		}

		[Fact]
		public void LogInFailuresThrowWithTheErrorCode()
		{
			TestDatabase.Copy( "BadLogIn" );
			using( IStore store = new AleaNetApiConstructor().CreateStore() )
			{
				IServer server = store.CreateServer( "localhost/BadLogIn" );
				AleaException e = Assert.Throws<AleaException>( () => server.Connect( "admin", "wrong" ) );
				Assert.Equal( 1037, e.AleaErrorCode );
				// A wrong password and an unknown ticket give the same code, and the server stays
				// disconnected.
				Assert.Equal( 1037, Assert.Throws<AleaException>( () => server.ConnectTicket( "no ticket" ) ).AleaErrorCode );
				Assert.False( server.IsConnected );

				Assert.Equal( 1016, Assert.Throws<AleaException>( () => store.CreateServer( "localhost/Missing" ).Connect( "admin", "secret" ) ).AleaErrorCode );
				// A missing database and an unknown host share another code.
				Assert.Equal( 1016, Assert.Throws<AleaException>( () => store.CreateServer( "elsewhere/BadLogIn" ).Connect( "admin", "secret" ) ).AleaErrorCode );
			}
		}

		[Fact]
		public void ServerFactsComeFromTheServerAndTheDatabase()
		{
			IServer server = TestDatabase.Open( "Facts" );
			Assert.Equal( "Version=10, Release=3, SubRelease=1, Build=82", server.ServerSettings.ToString() );
			Assert.Equal( "TestApm", server.ServerCosInformation.Apm );
			Assert.Equal( "CryptedConnectionString= dGVzdA==, ProviderType=XML, Project=Tests, Apm=TestApm", server.ServerCosInformation.ToString() );
			Assert.Equal( "localhost", server.ServerName );
			Assert.Equal( "Facts", server.DatabaseName );
			Assert.Equal( "localhost/Facts", server.ServerDatabaseName );
			// A server that never connected throws when asked for this information.
			Assert.Throws<AleaException>( () => server.Store.CreateServer( "localhost/None" ).ServerCosInformation );
			server.Store.Dispose();
		}

		[Fact]
		public void ServerSaveRefreshAndClear()
		{
			IServer server = TestDatabase.Open( "Upkeep" );
			IElement oslo = server.Dimensions[ "City" ].Elements[ "Oslo" ];
			oslo[ 0, "Code" ] = "OSX";
			server.Save();
			// Save writes the changed attribute into the database's XML file.
			Assert.Contains( ">OSX<", File.ReadAllText( TestDatabase.FilePath( "Upkeep" ) ) );

			ICubes cubes = server.Cubes;
			Assert.Equal( 2, cubes.Count );
			server.Refresh();
			// Refresh marks loaded collections invalid. Reading Count reloads them and clears the
			// flag.
			Assert.True( cubes.Invalid );
			Assert.True( server.Dimensions.Invalid );
			Assert.Equal( 2, cubes.Count );
			Assert.False( cubes.Invalid );

			ICube trade = cubes[ "Trade" ];
			oslo[ 0, "Code" ] = "OSY";
			trade.PutCellValue( 99.0, "Oslo", "Tea", "Qty" );
			server.Clear();
			// Clear drops unsaved changes. Attribute reads are cached, so the cache is cleared
			// before checking that Code is back to the saved OSX and Qty is back to 10.
			server.Dimensions[ "City" ].ClearAttributeCache();
			Assert.Equal( "OSX", server.Dimensions[ "City" ].Elements[ "Oslo" ][ 0, "Code" ] );
			Assert.Equal( 10.0, trade.GetCellValue( "Oslo", "Tea", "Qty" ) );
			server.Store.Dispose();
		}
	}
}
