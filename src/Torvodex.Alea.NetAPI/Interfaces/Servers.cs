using Torvodex.Alea.ServerApi;


namespace Torvodex.Alea.NetAPI
{
    /// <summary>
    /// Provides access to server session objects for a certain Alea .NET signature.
    /// </summary>
    /// <remarks>
    /// Do not create this object directly. Instead, access it through the Servers property
    /// (either on IStore object representing Alea .NET signature or on a server
    /// session object - <code>lServers</code> is, in both cases, the same instance of 
    /// the Servers collection).
    /// </remarks>
    /// <seealso cref="IServer">IServer Interface</seealso>
    public interface IServers : IAleaCollection<IServer>
    {
        /// <summary>
        /// Disposes off all the server sessions that are defined for this .NET signature.
        /// </summary>
        void DisposeAllServers();
        /// <summary>
        /// Adds a pre-initialized server instance to the collection.
        /// </summary>
        /// <param name="server">Server instance to be added.</param>
        /// <remarks>
        /// This method is useful, when a server instance has been created by 
        /// a caller's specific code and caller wants to have it inside the Servers collection.
        /// Use at your own risk and do not do it unless you have very good reason to do so.
        /// </remarks>
        void Add(IServer server);
    }



    /// <summary>
    /// Provides access to server session objects for a certain Alea .NET signature.
    /// Extends IServers with methods for remote connection.
    /// </summary>
    /// <remarks>
    /// Do not create this object directly. Instead, access it through the Servers property
    /// (either on IStore object representing Alea .NET signature or on a server
    /// session object - <code>lServers</code> is, in both cases, the same instance of 
    /// the Servers collection).
    /// </remarks>
    /// <seealso cref="IServer">IServer Interface</seealso>
    public interface IServers2 : IServers
    {
        /// <summary>
        /// Loads remote server databases.
        /// </summary>
        void Refresh();


    }

}
