namespace Torvodex.Alea.NetAPI
{
	#region Usings
	using System;
	using System.Xml;

	using Torvodex.Alea.ErrorCodes;
	using Torvodex.Alea.NetAPI.Framework;
	#endregion

	#region External documentation
	/// <include file='External.xml' path='External/Docklet[@name="IServer"]/*'/>
	#endregion
	/// <summary>
	/// Alea.Server public interface.
	/// </summary>
	public interface IServer : IAleaCollectionMember, IDisposable
    {
		#region External documentation
		/// <include file='External.xml' path='External/Docklet[@name="Disconnect"]/*'/>
		#endregion
		/// <summary>
		/// Logout from a Alea server database.
		/// </summary>
		/// <returns>On success true otherwise false.</returns>
		bool Disconnect();
		/// <summary>
		/// Gets whether the current instance has been disposed.
		/// </summary>
		bool IsDisposed{get;}
		/// <summary>
		/// Indicates the erver connection status. Returns true if the Alea.NetAPI is connected to a Alea.server. Otherwise returns false.
		/// </summary>
		bool IsConnected {get;}
		#region External documentation
		/// <include file='External.xml' path='External/Docklet[@name="Connect3"]/*'/>
		#endregion
		/// <summary>
		/// Login to a Alea server database with userName and password.
		/// </summary>
		void Connect(string userName, string password);
        #region External documentation
        /// <include file='External.xml' path='External/Docklet[@name="ConnectTicket"]/*'/>
        #endregion
        /// <summary>
        /// Login with a given ticket.
        /// </summary>
        void ConnectTicket(string ticket);
		#region External documentation
		/// <include file='External.xml' path='External/Docklet[@name="Connect1"]/*'/>
		#endregion
		/// <summary>
		/// Login to a Alea server.
		/// </summary>
		void Connect();
        #region External documentation
        /// <include file='External.xml' path='External/Docklet[@name="Connect2"]/*'/>
        #endregion
        /// <summary>
        /// Attach to an open Alea server connection.
        /// </summary>
        void Connect(int serverHandle, bool doDisconnect);
		#region External documentation
		/// <include file='External.xml' path='External/Docklet[@name="Save"]/*'/>
		#endregion
		/// <summary>
		/// Saves all currently unsaved cubes.
		/// </summary>
		void Save();


		/// <summary>
		/// Reloads all elements and cells in all available dimensions and cubes.
		/// </summary>
		void Refresh();

		
		/// <summary>
		/// Clears all elements and cells in all available dimensions and cubes. Use for intermediate memory cleanup.
		/// </summary>
		void Clear();

		/// <summary>
		/// Gets the databse name of the current server instance.
		/// </summary>
		string DatabaseName {get;}

		/// <summary>
		/// Gets the server name of the current server instance.
		/// </summary>
		string ServerName {get;}

		/// <summary>
		/// Gets the database name of the server.
		/// </summary>
		string ServerDatabaseName {get;}

		/// <summary>
		/// Gets general server information.
		/// </summary>
		IServerInformation ServerSettings {get;}

		/// <summary>
		/// Gets backend server information.
		/// </summary>
		IServerCosInformation ServerCosInformation {get;}

		/// <summary>
		/// Gets the server handle.
		/// </summary>
		int ServerHandle {get;}

		/// <summary>
		/// Gets the authentication ticket of the server. This is useful for passing authentication of the current login to web projects using the authentication token.
		/// </summary>
		string Ticket {get;}

		/// <summary>
		/// Gets collection of dimensions of the server.
		/// </summary>
		IDimensions Dimensions{get;}

		/// <summary>
		/// Gets collection of cubes of the server.
		/// </summary>
		ICubes Cubes{get;}

		/// <summary>
		/// Gets the current store instance.
		/// </summary>
		IStore Store {get;}

		#region External documentation
		/// <include file='External.xml' path='External/Docklet[@name="XmlRequest"]/*'/>
		#endregion
		/// <summary>
		/// Provides direct access to the backend.
		/// </summary>
		/// <param name="xmlInput">A XML-string that contents the requested operations.</param>
		/// <returns>Returns an instance of IGZXmlOutput that contains the result of the performed read operations. Throws an Exception if no alea backend connection is available.</returns>
		IXmlRequestOutput XmlRequest(string xmlInput);

		#region External documentation
		/// <include file='External.xml' path='External/Docklet[@name="XmlRequest"]/*'/>
		#endregion
		/// <summary>
		/// Provides direct access to the backend.
		/// </summary>
		/// <param name="xmlInput">A XmlDocument that contents the requested operations.</param>
		/// <returns>Returns an instance of IGZXmlOutput that contains the result of the performed read operations. Throws an Exception if no alea backend connection is available.</returns>
		IXmlRequestOutput XmlRequest(XmlDocument xmlInput);

        #region External documentation
        /// <include file='External.xml' path='External/Docklet[@name="BuildXmlRequest"]/*'/>
        #endregion
        /// <summary>
        /// Provides a simple way to build a xml request. Can be used with or without request methode.
        /// </summary>
        IXmlRequestWriter BuildXmlRequest(string requestClass, string requestMethod, string requestId);
        #region External documentation
        /// <include file='External.xml' path='External/Docklet[@name="BuildXmlRequest"]/*'/>
        #endregion
        /// <summary>
        /// Provides a simple way to build a xml request. Can be used with or without request methode.
        /// </summary>
        IXmlRequestWriter BuildXmlRequest(string requestClass, string requestMethod);
	}

	/// <summary>
	/// Public interface of server information.
	/// </summary>
	public interface IServerInformation : IObjectBase
	{
		/// <summary>
		/// Gets the version of the Alea.server.
		/// </summary>
		int Version {get;}

		/// <summary>
		/// Gets the release of the Alea.server.
		/// </summary>
		int Release {get;}

		/// <summary>
		/// Gets the sub release of the Alea.server.
		/// </summary>
		int SubRelease {get;}

		/// <summary>
		/// Gets the build of the Alea.server.
		/// </summary>
		int Build {get;}

		/// <summary>
		/// Gets the number of all users which are connected to the server.
		/// </summary>
		[Obsolete("Function is obsolete.")]
		int CurrentlyAttachedUsers {get;}

		/// <summary>
		/// Gets the total number of users.
		/// </summary>
		[Obsolete("Function is obsolete.")]
		int UserCount {get;}

		/// <summary>
		/// Gets the total number of user groups.
		/// </summary>
		[Obsolete("Function is obsolete.")]
		int GroupCount {get;}


		/// <summary>
		/// Gets the current Server mode.
		/// </summary>
		[Obsolete("Function is obsolete.")]
		ServerMode ServerMode {get;}

		/// <summary>
		/// Returns a summary of server information.
		/// </summary>
		/// <returns>Current server informations as string.</returns>
		string ToString();
	}

	/// <summary>
	/// Public interface of server connection information.
	/// </summary>
	public interface IServerCosInformation : IObjectBase
	{
		/// <summary>
		/// Gets the encrypted server connection string.
		/// </summary>
		string CryptedConnectionString { get;}

		/// <summary>
		/// Gets the server database provider.
		/// </summary>
		string ProviderType { get;}

		/// <summary>
		/// Gets the project name.
		/// </summary>
		string Project { get;}

		/// <summary>
		/// Gets the apm name.
		/// </summary>
		string Apm { get;}

		///<summary>
		///Returns a summary of server connection information. 
		/// </summary>
		/// <returns>Current server connection informations as string.</returns>
		string ToString();
	}
}
