/*
 * Declares a store that owns a server collection, creates server sessions by name and exposes a
 * client slot and disposal state. Bulk transfers are keyed by BulkTransferType; the commit method
 * returns a bool plus an error log and an exception list through out parameters.
 */
using System;
using System.Collections;

namespace Torvodex.Alea.NetAPI
{
    /// <summary>
    /// Represents an Alea .NET signature.
    /// </summary>
    public interface IStore : IObjectBase, IDisposable
    {
        IServers Servers { get; }

        IServer CreateServer(string name);

        int ClientSlot { get; }

        bool IsDisposed { get; }

        void BulkTransferBegin(BulkTransferType type);

        bool BulkTransferCommit(BulkTransferType type, bool stopOnFirstError, out string errorLog, out ArrayList thrownExceptions);

        void BulkTransferAbort(BulkTransferType type);

        bool BulkTransferIsActive(BulkTransferType type);
    }
}
