using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace CCTK.UpdateSyscfg
{
    /// <summary>
    /// Status of a transfer operation.
    /// </summary>
    public enum TransferOperationStatus
    {
        Waiting,
        Transferring,
        Completed,
        Failed,
        Canceled
    }

    /// <summary>
    /// A transfer that can be started, followed and cancelled.
    /// </summary>
    public interface ITransferOperation
    {
        Guid Guid { get; }

        TransferOperationStatus TransferStatus { get; }

        /// <summary>
        /// The error that ended the transfer, or null.
        /// </summary>
        Exception Exception { get; }

        void Start();

        void Cancel();
    }

    /// <summary>
    /// The download of one remote file to a local path.
    /// </summary>
    public interface IFileTransferOperation : ITransferOperation
    {
        /// <summary>
        /// The proxy to go through instead of the system's, with its credentials; null for the
        /// system's.
        /// </summary>
        WebProxy Proxy { get; set; }

        /// <summary>
        /// Seconds to wait after a transient error before trying again.
        /// </summary>
        uint MinimumRetryDelay { get; set; }

        /// <summary>
        /// Seconds without progress after which the transfer fails.
        /// </summary>
        uint NoProgressTimeout { get; set; }
    }

    /// <summary>
    /// Keeps the transfers it created.
    /// </summary>
    public interface ITransferManager
    {
        Task<IReadOnlyList<ITransferOperation>> GetOperationListAsync();
    }

    /// <summary>
    /// Creates file downloads.
    /// </summary>
    public interface IFileTransferManager : ITransferManager
    {
        /// <summary>
        /// Prepares the manager before its first download.
        /// </summary>
        bool Initialize();

        /// <summary>
        /// Creates a download of remoteUri to localPathName, not started yet.
        /// </summary>
        Task<IFileTransferOperation> CreateOperationAsync(Uri remoteUri, string localPathName, IProgress<IFileTransferOperation> progress = null);
    }

    /// <summary>
    /// Status of a program run.
    /// </summary>
    public enum ExecutionStatus
    {
        Waiting,
        Executing,
        Completed,
        Failed,
        Canceled
    }

    /// <summary>
    /// A run of an external program.
    /// </summary>
    public interface IExecutionOperation
    {
        /// <summary>
        /// Runs the program on a pool thread; the task ends with the program.
        /// </summary>
        Task<ExecutionStatus> StartAsync();

        /// <summary>
        /// What the program wrote to its standard output.
        /// </summary>
        string StandardExecutionOutput { get; }
    }

    /// <summary>
    /// Hash algorithms a file can be checked with.
    /// </summary>
    public enum HashType
    {
        MD5,
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }
}
