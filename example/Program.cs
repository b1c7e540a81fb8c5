// Example: opens the stand-in's database "localhost/Demo", prints its facts, lists the cubes and
// writes one cell.
using System;

using Torvodex.Alea.NetAPI;

class Program
{
	static void Main()
	{
		// Disposing the store at the end of the block disposes its servers and closes the client
		// slot it opened.
		using( IStore store = new AleaNetApiConstructor().CreateStore() )
		{
			IServer server = store.CreateServer( "localhost/Demo" );
			server.Connect( "admin", "demo" );
			Console.WriteLine( "Server settings: " + server.ServerSettings );
			Console.WriteLine( "COS information: " + server.ServerCosInformation );

			// The cast reaches Refresh, which adds every listed database not yet present; the
			// server created above keeps its object if the list names it.
			IServers2 servers = ( IServers2 )store.Servers;
			servers.Refresh();
			foreach( string name in servers.Names )
			{
				Console.WriteLine( "Server database: " + name );
			}

			foreach( ICube cube in server.Cubes )
			{
				Console.WriteLine( "Cube " + cube.Name + ": " + string.Join( ", ", cube.Dimensions.Names ) );
			}

			// Cube names resolve ignoring case; an unknown name throws.
			ICube sales = server.Cubes[ "Sales" ];
			Console.WriteLine( "World, All Products, Units: " + sales.GetCellValue( "World", "All Products", "Units" ) );
			sales.PutCellValue( 60.0, "USA", "Boats", "Units" );
			Console.WriteLine( "After 60 USA Boats: " + sales.GetCellValue( "World", "All Products", "Units" ) );

			server.Disconnect();
		}
	}
}
