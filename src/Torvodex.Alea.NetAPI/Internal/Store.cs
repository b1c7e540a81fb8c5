/*
 * Opens or adopts a client slot and wraps it in a store that holds the list of server objects and
 * one pending bulk transfer per transfer type. The parameterless entry point opens a new slot and
 * gives it to the store, which disposes every server and then closes the slot at Dispose. A slot
 * passed in by the caller is never closed by the store. Servers are added either by CreateServer
 * or by Refresh from the slot's server list.
 */
namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.NetAPI.Flat;

	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Creates store instances; the entry point of the library.
	/// </summary>
	public class AleaNetApiConstructor : IAleaNetApiConstructor
	{
		#region IAleaNetApiConstructor Members

		public IStore CreateStore()
		{
			ClassFactory.InitClassFactory();
			int clientSlot = AleaApi.ClientOpen();
			// A slot number of 0 means the open failed; the library's last error code goes into
			// the exception.
			if( clientSlot == 0 )
			{
				throw new AleaException( "No client slot available", AleaApi.LastError() );
			}
			return new Store( clientSlot, true );
		}

		public IStore CreateStore( int clientSlot )
		{
			ClassFactory.InitClassFactory();
			return new Store( clientSlot, false );
		}

		#endregion
	}

	internal class Store : ObjectBase, IStore
	{
		#region Instance Variables

		private readonly int _clientSlot;
		private readonly bool _ownsClientSlot;
		private readonly Servers _servers;
		/// <summary>
		/// Indexed by the numeric value of BulkTransferType; a null entry means no transfer of that
		/// type is active.
		/// </summary>
		private readonly BulkTransfer[] _bulkTransfers = new BulkTransfer[ BulkTransfer.BulkTransferTypeCount ];
		private bool _disposed;

		#endregion

		#region Constructors and Finalizers

		public Store( int clientSlot, bool ownsClientSlot )
		{
			_clientSlot = clientSlot;
			_ownsClientSlot = ownsClientSlot;
			_servers = new Servers( this );
		}

		#endregion

		#region IStore Members

		public IServers Servers
		{
			get { return _servers; }
		}

		public IServer CreateServer( string name )
		{
			if( _disposed )
			{
				throw new ObjectDisposedException( "Store" );
			}

			// The server object is only created and listed here; connecting is a separate call.
			Server server = new Server( name, this );
			_servers.Add( server );
			return server;
		}

		public int ClientSlot
		{
			get { return _clientSlot; }
		}

		public bool IsDisposed
		{
			get { return _disposed; }
		}

		public void BulkTransferBegin( BulkTransferType type )
		{
			if( BulkTransferIsActive( type ) )
			{
				throw new AleaException( "Bulk transfer is already active" );
			}
			// The slot receives a BTDataPutValue, which groups held cell writes by server and cube
			// until commit.
			_bulkTransfers[ ( int )type ] = new BTDataPutValue();
		}

		public bool BulkTransferCommit(
			BulkTransferType type, bool stopOnFirstError, out string errorLog, out ArrayList thrownExceptions )
		{
			BulkTransfer bulkTransfer = GetBulkTransger( type );
			if( bulkTransfer == null )
			{
				throw new AleaException( "Bulk transfer is not active" );
			}

			// the held requests are written directly from here on
			_bulkTransfers[ ( int )type ] = null;
			bulkTransfer.Commit( stopOnFirstError, out errorLog, out thrownExceptions );
			// Success means an empty log and no caught exceptions.
			return errorLog.Length == 0 && thrownExceptions.Count == 0;
		}

		public void BulkTransferAbort( BulkTransferType type )
		{
			// Held requests are dropped unsent; aborting a type with no active transfer does
			// nothing.
			_bulkTransfers[ ( int )type ] = null;
		}

		public bool BulkTransferIsActive( BulkTransferType type )
		{
			return GetBulkTransger( type ) != null;
		}

		#endregion

		internal BulkTransfer GetBulkTransger( BulkTransferType type )
		{
			return _bulkTransfers[ ( int )type ];
		}

		#region IDisposable Members

		public void Dispose()
		{
			if( !_disposed )
			{
				_servers.DisposeAllServers();
				if( _ownsClientSlot )
				{
					AleaApi.ClientClose( _clientSlot );
				}
				_disposed = true;
			}
		}

		#endregion
	}

	internal class Servers : AleaCollection<IServer>, IServers2
	{
		#region Instance Variables

		private readonly Store _store;

		#endregion

		#region Constructors and Finalizers

		public Servers( Store store ) : base( null, null )
		{
			_store = store;
			// The list exists from the start and the collection is never invalid, so no loader is
			// needed.
			_collection = new List<IServer>();
			_invalid = false;
		}

		#endregion

		protected override void Load()
		{
			// the members are added by the store and the caller, not loaded
			_invalid = false;
		}

		#region IServers2 Members

		public void DisposeAllServers()
		{
			foreach( IServer server in _collection )
			{
				server.Dispose();
			}
			_collection.Clear();
			// Clearing the map makes the next name lookup rebuild it from the current list.
			_dictionary = null;
		}

		public void Add( IServer server )
		{
			if( server == null )
			{
				throw new ArgumentNullException( "server" );
			}
			_collection.Add( server );
			// Clearing the map makes the next lookup include the added server.
			_dictionary = null;
		}

		public void Refresh()
		{
			foreach( string name in AleaApi.ServerList( _store.ClientSlot ) )
			{
				// Names already present, compared ignoring case, keep their object; names no
				// longer in the server list are not removed.
				if( TryGetMember( name ) == null )
				{
					Add( new Server( name, _store ) );
				}
			}
		}

		#endregion
	}
}
