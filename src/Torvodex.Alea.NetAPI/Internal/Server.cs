using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;

using Torvodex.Alea.NetAPI.Flat;
using Torvodex.Alea.ServerApi;
using Torvodex.Alea.IpoApi;

namespace Torvodex.Alea.NetAPI
{
	/// <summary>
	/// Wraps one connection to a name of the form "server/database". A handle of 0 means not
	/// connected. The cached dimensions, cubes, settings and ticket belong to the current handle,
	/// and Disconnect drops them.
	/// </summary>
	internal class Server : AleaCollectionMember, IServer
	{
		#region Static member variables
		/// <summary>
		/// Both slash kinds separate the parts, so "MyServer\MyDatabase" parses the same as
		/// "MyServer/MyDatabase".
		/// </summary>
		static readonly char[] _splitChar = { '/', '\\' };
		#endregion

		#region Member variables
		Store _store;

		Dimensions _dimensions;
		Cubes _cubes;

		ServerInformation _settings;
		ServerCosInformation _serverCosInformation;

		int _serverHandle;

		string _ticket;

		bool _disposed;

		/// <summary>
		/// This is false only after Connect(int, bool) adopts a handle with doDisconnect false.
		/// Disconnect then leaves the server session open and only deactivates the data area.
		/// </summary>
		bool _doDisconnect = true;

		DataArea _activeDataArea = null;
		#endregion

		#region Constructor
		public Server(string name, Store store)
			: base(name)
		{
			_store = store;
		}
		#endregion
		
		#region Methods
		public bool Disconnect()
		{		
			if (_serverHandle != 0)
			{
				try
				{
					if (_doDisconnect)
					{
						// avoids exception, if server has been Disposed
						if (!_store.IsDisposed)
						{
							// Once the store is disposed, no native call is made and false is
							// returned.
							return AleaApi.ServerDisconnect(_store.ClientSlot, _serverHandle);
						}
						else
						{
							return false;
						}
					}
					else
					{
						DeactivateDataArea();
						return true;
					}
				}
				finally
				{
					// This logic is implemented, so that in any case the disconnection is done
					// (unless there's an exception being thrown)
					_doDisconnect = true;
					// These resets run even when the native disconnect returns false or throws, so
					// afterwards the object always reports not connected.
					_serverHandle = 0;
					_ticket = null;
					_cubes = null;
					_dimensions = null;
					_settings = null;
					_activeDataArea = null;
				}

			}

			return true;
		}
			
		public void Dispose()
		{
			if (!_disposed)
			{
				// Cleanup so that the finalize method will not be called by the garbage collector
				GC.SuppressFinalize(this);

				// Set before Disconnect, so a repeated Dispose returns at once.
				_disposed = true;

				// No exception must occur as the object is disposed
				Disconnect();
			}
		}

		public bool IsDisposed
		{
			get
			{
				return _disposed;
			}
		}

		/// <summary>
		/// Runs only if Dispose was never called. Only AleaException is caught here.
		/// </summary>
		~Server()
		{
			try
			{
				Dispose();
			}
			catch (AleaException)
			{
				// prevent garbage collector from throwing an exception
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Determines whether a connection was established. 
		/// </summary>
		public bool IsConnected
		{
			get
			{
				return _serverHandle != 0;
			}
		}

		/// <summary>
		/// Connects the current server object to the AlphaInsights server (username and password are necessary).
		/// </summary>
		/// <param name="userName">Username for the AlphaInsights server</param>
		/// <param name="password">Password for the AlphaInsights server</param>
		/// <exception cref="AleaException">When the connection to the server fails. See <paramref name="message"/> for details.</exception>
		public void Connect(string userName, string password)
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			// Any earlier connection is dropped first. If the new connect fails, the handle stays
			// 0 and the exception carries LastError.
			Disconnect();
			_serverHandle = AleaApi.ServerConnect(_store.ClientSlot, ServerDatabaseName, userName, password);

			if (_serverHandle == 0)
				throw new AleaException("Server connect failed!", AleaApi.LastError());
		}

		public void ConnectTicket(string ticket)
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			Disconnect();
			_serverHandle = AleaApi.ServerConnect(_store.ClientSlot, ServerDatabaseName, ticket);

			if (_serverHandle == 0)
				throw new AleaException("Server connect failed!", AleaApi.LastError());
		}

		public void Connect()
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			Disconnect();
			_serverHandle = AleaApi.ServerConnect(_store.ClientSlot, ServerDatabaseName);

			if (_serverHandle == 0)
				throw new AleaException("Server connect failed!", AleaApi.LastError());
		}

		public void Connect(int serverHandle, bool doDisconnect)
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			Disconnect();
			// The handle is taken as given. With doDisconnect false, Disconnect will not close it,
			// so the code that opened it stays responsible.
			_serverHandle = serverHandle;
			_doDisconnect = doDisconnect;
		}

		/// <summary>
		/// Use the <c>Save</c> method to save the "structural state" of the server.
		/// This method saves the current values of the server properties and the existing
		/// alerts to the non-backup area. In fact, the method does not save the actual values (level-0 data).
		/// Actual values are saved by <see cref="Cube.Save"/>.	
		/// This method is called when a connection to the server is terminated by the <see cref="Store.LogOff"/> method. 
		/// <para>
		/// You must have the appropriate AlphaInsights Server privilege or role privilege to use this function. 
		/// If you try to access a server that is protected and you do not have permission to save the server, 
		/// an error message appears. The changed Canned Views and Canned Reports between the call of the 
		/// <see cref="Store.UserLogin"/> and the <c>Save</c> method are determined. 
		/// These are saved to the backup area and the old versions are deleted. 
		/// The Canned Views and Canned Reports saved when the <see cref="Store.UserLogin"/> was called are released.
		/// </para>
		/// </summary>
		public void Save()
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");
			IpoEx.CallSimple(_serverHandle, ServerApi.UniFunction.SaveKernel);
		}

		/// <summary>
		/// Triggers the recalculation of the three levels of data.
		/// In fact, this method clears all dimension, cube and register information that's why the next access
		/// triggers the server to reload these settings.
		/// Furthermore <c>Refresh</c> causes a recalculation of cube rules and dimension weights.
		/// </summary>
		public void Refresh()
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			try
			{
				IpoEx.CallSimple(_serverHandle, ServerApi.UniFunction.RefreshLists);
			}
			finally
			{
				// Set in finally so the next access reloads the lists even if the server call
				// threw. Reading these properties creates the collections if they do not exist
				// yet.
				this.Cubes.Invalid = true;
				this.Dimensions.Invalid = true;
			}
		}

		/// <summary>
		/// Clears all three levels of data and formula information from the memory on the server.
		/// The memory is released for other actions, such as Cube Rules calculations. 
		/// You must have the appropriate privileges to execute this method. 
		/// If you do not have the appropriate privileges, the data remains untouched.
		/// There's no way of getting back the data!
		/// </summary>
		public void Clear()
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			try
			{
				IpoEx.CallSimple(_serverHandle, ServerApi.UniFunction.AllMemRemove);
			}
			finally
			{
				// Same invalidation as Refresh, because the cached cube and dimension lists no
				// longer match server memory.
				this.Cubes.Invalid = true;
				this.Dimensions.Invalid = true;
			}
		}

		/// <summary>
		/// Contains the database name.
		/// If the server name is "MyServer/MyDatabase" then MyDatabase will be returned.
		/// </summary>
		public string DatabaseName
		{
			get
			{
				if (_disposed)
					throw new ObjectDisposedException("Server");

				try
				{
					// "MyServer/MyDatabase" splits into two parts. A name without a separator
					// gives only one part, so index 1 throws and "" is returned.
					return _name.Split(_splitChar)[1];
				}
				catch (IndexOutOfRangeException)
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Contains the server name.
		/// If the server name is "MyServer/MyDatabase" then MyServer will be returned.
		/// </summary>
		public string ServerName
		{
			get
			{
				if (_disposed)
					throw new ObjectDisposedException("Server");

				try
				{
					// Everything before the first separator. A name without a separator comes back
					// whole.
					return _name.Split(_splitChar)[0];
				}
				catch (IndexOutOfRangeException)
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Contains the server name and database name.
		/// If the server name is "MyServer/MyDatabase" then "MyServer/MyDatabase" will be returned.
		/// </summary>
		public string ServerDatabaseName
		{
			get
			{
				if (_disposed)
					throw new ObjectDisposedException("Server");

				// Cuts at the second separator. "Srv/Db/Extra" gives "Srv/Db", while "Srv/Db" and
				// "Srv" are returned unchanged.
				int index = _name.IndexOfAny(_splitChar);
				if (index >= 0)
					index = _name.IndexOfAny(_splitChar, index + 1);

				if (index >= 0)
					return _name.Substring(0, index);

				return _name;
			}
		}

		/// <summary>
		///  Contains the settings of the server.
		/// </summary>
		public IServerInformation ServerSettings
		{
			get
			{
				if (_disposed)
					throw new ObjectDisposedException("Server");

				if (_settings == null)
				{
					_settings = new ServerInformation(this);
				}
				return _settings;
			}
		}

		/// <summary>
		/// Contains the server cos settings.
		/// </summary>
		public IServerCosInformation ServerCosInformation
		{
			get
			{
				if (_disposed)
					throw new ObjectDisposedException("Server");

				if (_serverCosInformation == null)
				{
					_serverCosInformation = new ServerCosInformation(this);
				}

				return _serverCosInformation;
			}
		}

		/// <summary>
		///  Contains the internally used server handle.
		/// </summary>
		public int ServerHandle
		{
			get
			{
				if (_disposed)
					throw new ObjectDisposedException("Server");

				return _serverHandle;
			}
		}

		/// <summary>
		/// Returns a ticket.
		/// </summary>
		public string Ticket
		{
			get
			{
				if (_disposed)
					throw new ObjectDisposedException("Server");

				if (_ticket == null)
				{
					// Fetched once per connection. Disconnect clears it, so a new connection
					// fetches a fresh ticket.
					_ticket = AleaApi.ServerGetTicket(_store.ClientSlot, _serverHandle);
				}

				return _ticket;
			}
		}

		/// <summary>
		/// Contains the list of dimensions of the server.
		/// </summary>
		public IDimensions Dimensions
		{
			get
			{
				if (_disposed)
					throw new ObjectDisposedException("Server");

				if (_dimensions == null)
				{
					// DimensionLoader queries the server only when the list is loaded. Disconnect
					// resets this reference.
					_dimensions = new Dimensions(DimensionLoader, null);
				}
				return _dimensions;
			}
		}

		/// <summary>
		/// Contains the list of cubes of the server.
		/// </summary>
		public ICubes Cubes
		{
			get
			{
				if (_disposed)
					throw new ObjectDisposedException("Server");

				if (_cubes == null)
				{
					_cubes = new Cubes(CubeLoader, null);
				}

				return _cubes;
			}
		}

		/// <summary>
		/// Contains the corresponding store
		/// </summary>
		public IStore Store
		{
			get
			{
				if (_disposed)
					throw new ObjectDisposedException("Server");

				return _store;
			}
		}
		#endregion

		#region XML Requests
		/// <summary>
		/// Sends an XML request to the server.
		/// </summary>
		/// <param name="xmlInput">an XmlDocument containing the request</param>
		/// <returns>The return that was given back</returns>
		public IXmlRequestOutput XmlRequest(XmlDocument xmlInput)
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");
			
			if (xmlInput == null)
				throw new ArgumentNullException("xmlInput");

			// Sets the encoding to UTF-8 if it is not set explicitly
			bool isSet = true;
			// isSet stays true only when the document has no declaration. An existing declaration
			// is forced to UTF-8 so it matches the bytes Save writes.
			foreach (XmlNode node in xmlInput.ChildNodes) 
			{
				if (node.NodeType == XmlNodeType.XmlDeclaration)
				{
					((XmlDeclaration)node).Encoding = "UTF-8";
					isSet = false;
					break;
				}
			}

			// If the XML declaration is not set
			if (isSet)
			{
				// Creates the XML declaration and inserts it as first node in xmlOutput
				XmlDeclaration xd = xmlInput.CreateXmlDeclaration("1.0", "UTF-8", null);
				// With no root element, DocumentElement is null and InsertBefore appends the
				// declaration instead.
				XmlElement root = xmlInput.DocumentElement;
				xmlInput.InsertBefore(xd, root);
			}
			

			// Saves the XML input to a memory stream in order to pass it to Alea.Api
			MemoryStream inputStream = new MemoryStream();
			xmlInput.Save(inputStream);
			// A null buffer means the request failed, and LastError holds the reason.
			byte[] buffer = AleaApi.XmlRequest(_store.ClientSlot, _serverHandle, inputStream);
			inputStream.Close();
			if (buffer == null)
				throw new AleaException("Error in sending Xml request", AleaApi.LastError());

			return new XmlRequestOutput(buffer);
		}

		public IXmlRequestOutput XmlRequest(string xmlInput)
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			// ODBC would add some data to the XML Request, therefore we need to strip it off.
			StringReader input = new StringReader(xmlInput);
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreWhitespace = true;
			XmlReader inputReader = XmlReader.Create(input, settings);
			
			// No declaration is sent to the XMLAPI!
			MemoryStream inputStream = new MemoryStream();
			XmlWriterSettings settings2 = new XmlWriterSettings();
			settings2.Indent = true;
			settings2.Encoding = System.Text.Encoding.UTF8;
			XmlWriter outputWriter = XmlWriter.Create(inputStream, settings2);

			outputWriter.WriteStartDocument();
			inputReader.Read(); //< read start document
			// WriteNode advances the reader itself, so only skipped declarations need an explicit
			// Read. Whitespace nodes are already dropped through IgnoreWhitespace.
			while (!inputReader.EOF)
			{
				if (inputReader.NodeType == XmlNodeType.XmlDeclaration)
				{
					inputReader.Read();
				}
				else
				{
					outputWriter.WriteNode(inputReader, false);
				}
			}
			outputWriter.WriteEndDocument();
			inputReader.Close();
			input.Close();
			// The writer must be closed before sending, so that its buffered output reaches
			// inputStream.
			outputWriter.Close();
			byte[] buffer = AleaApi.XmlRequest(_store.ClientSlot, _serverHandle, inputStream);
			inputStream.Close();
			if (buffer == null)
				throw new AleaException("Error in sending Xml request", AleaApi.LastError());

			return new XmlRequestOutput(buffer);
		}

		public IXmlRequestWriter BuildXmlRequest(string requestClass, string requestMethod, string requestId)
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			return new XmlRequestWriter(this, requestClass, requestMethod, requestId);
		}

		public IXmlRequestWriter BuildXmlRequest(string requestClass, string requestMethod)
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			// Requests built without an id use "001".
			return new XmlRequestWriter(this, requestClass, requestMethod, "001");
		}
		#endregion

		#region Loader methods
		List<IDimension> DimensionLoader(object parameters)
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			// GetCount reads the result of the call just made on this handle, so these two calls
			// must stay adjacent.
			IpoEx.CallSimple(_serverHandle, UniFunction.GetDimensionCount);
			int dimCount = Ipo.GetCount(_serverHandle);
			List<IDimension> dimensions = new List<IDimension>(dimCount);
			for (int i = 0; i < dimCount; i++)
			{
				// Ids are 1-based: a count of 3 queries 1, 2 and 3.
				IpoEx.CallId(_serverHandle, UniFunction.GetDimensionInfo, i + 1);
				dimensions.Add(new Dimension(Ipo.GetName(_serverHandle), this));
			}
			return dimensions;
		}

		List<ICube> CubeLoader(object parameters)
		{
			if (_disposed)
				throw new ObjectDisposedException("Server");

			IpoEx.CallSimple(_serverHandle, UniFunction.GetTableCount);
			int tableCount = Ipo.GetCount(_serverHandle);
			List<ICube> cubes = new List<ICube>(tableCount);
			for (int i = 0; i < tableCount; i++)
			{
				// Uses the same 1-based ids as DimensionLoader.
				IpoEx.CallId(_serverHandle, UniFunction.GetTableInfo, i + 1);
				cubes.Add(new Cube(Ipo.GetName(_serverHandle), this));
			}
			return cubes;
		}

		internal void ActiveteDataArea(DataArea dataArea)
		{
			if (_serverHandle == 0)
				throw new AleaException("You are not connected!");

			// Only one data area is active per server. The previous one is deactivated before the
			// new one is recorded.
			DeactivateDataArea();
			_activeDataArea = dataArea;
		}

		internal void DeactivateDataArea()
		{
			if (_activeDataArea != null)
			{
				try
				{
					_activeDataArea.Deactivate();
				}
				finally
				{
					// Cleared even if Deactivate throws, so the next call cannot deactivate the
					// same area again.
					_activeDataArea = null;
				}
			}
		}

		/// <summary>
		/// Forgets the active area without calling Deactivate on it.
		/// </summary>
		internal void ClearActiveDataArea()
		{
			_activeDataArea = null;
		}
		#endregion
	}
}
