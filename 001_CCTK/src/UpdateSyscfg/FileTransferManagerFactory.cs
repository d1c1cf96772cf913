/*
 * Hands out one file transfer manager per application ID, caching each under a lock so that
 * concurrent callers asking for the same ID share one instance. A new manager is added to the
 * cache only after its Initialize call returns. Any failure is written to debug output and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CCTK.UpdateSyscfg
{
    /// <summary>
    /// Factory class.
    /// </summary>
    public class FileTransferManagerFactory
    {
        public static IFileTransferManager GetTransferManager(string appID)
        {
            try
            {
                // Null and empty IDs are rejected before the lock is taken, so they never become
                // dictionary keys.
                if (string.IsNullOrEmpty(appID))
                {
                    throw new ArgumentNullException("Null or emtpy appId");
                }
                // The lock covers both the lookup and the insert, so two threads cannot both
                // create a manager for the same ID.
                lock (_lock)
                {
                    if (_managers.ContainsKey(appID))
                    {
                        Debug.WriteLine($"fileTransferManager [{appID}] reclaimed.", typeof(FileTransferManagerFactory).ToString());
                        return _managers[appID];
                    }
                    else
                    {
                        Debug.WriteLine($"FileTransferManager [{appID}] initialized.", typeof(FileTransferManagerFactory).ToString());
                        // Initialize cancels the jobs left by earlier runs and starts the polling
                        // that moves each operation's status.
                        var manager = new BITSFileTransferManager(appID);
                        manager.Initialize();
                        // If Initialize throws, this line is skipped, so the next call for that ID
                        // tries again with a new manager.
                        _managers.Add(appID, manager);
                        return _managers[appID];
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e, typeof(FileTransferManagerFactory).ToString());
                throw;
            }
        }

        /// <summary>
        /// The managers.
        /// </summary>
        static readonly Dictionary<string, IFileTransferManager> _managers = new Dictionary<string, IFileTransferManager>();

        /// <summary>
        /// Guards every read and write of _managers, which is a plain Dictionary with no locking of
        /// its own.
        /// </summary>
        static object _lock = new object();
    }
}
