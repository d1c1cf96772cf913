using System;
using System.Diagnostics;
using System.Net;

namespace CCTK.UpdateSyscfg
{
    /// <summary>
    /// Represents a file transfer operation managed by BITS.
    /// </summary>
    /// <remarks>Users will normally not directly instantiate a BITSFileTransferOperation object.
    /// Please use BITSFileTransferManager to start BITSFileTransferOperation.</remarks>
    internal class BITSFileTransferOperation : IFileTransferOperation, ITransferOperation, IDisposable
    {
        /// <summary>
        /// The number of files per BITS job. For now we only support one file per job.
        /// </summary>
        private const int NUMBER_OF_FILES_PER_JOB = 1;

        /// <summary>
        /// The file to be downloaded from the server.
        /// </summary>
        private Uri _remoteUri;

        /// <summary>
        /// Flag indicating whether the BITS job has already been started.
        /// </summary>
        private bool _jobStarted = false;

        /// <summary>
        /// Starts as Waiting, so a new operation counts as active and Start will accept it.
        /// </summary>
        private TransferOperationStatus _transferStatus = TransferOperationStatus.Waiting;

        private Guid _guid;

        private string _localPathName = string.Empty;

        private BitsJob _bitsJob;

        /// <summary>
        /// A lock on BITS job.
        /// </summary>
        private object _bitsJobLock = new object();

        private NetworkCredential _serverCredential;

        private WebProxy _proxy;

        /// <summary>
        /// Once the status is Failed, Canceled or Completed, Start, Cancel and UpdateTransferStatus
        /// all return without touching the job, so every end state is final.
        /// </summary>
        private bool IsActive { get { return (_transferStatus == TransferOperationStatus.Waiting) || (_transferStatus == TransferOperationStatus.Transferring); } }

        /// <summary>
        /// The URL of the remote file.
        /// </summary>
        public Uri RemoteUri { get { return _remoteUri; } }

        /// <summary>
        /// The local name where the file is being saved.
        /// </summary>
        public string LocalPathName { get { return _localPathName; } }

        public long TotalBytesToTransfer { get { return (long)_bitsJob.Progress.BytesTotal; } }

        public long BytesTransferred { get { return (long)_bitsJob.Progress.BytesTransferred; } }

        public NetworkCredential ServerCredential { get { return _serverCredential; } set { _serverCredential = value; } }

        /// <summary>
        /// The Proxy info. Can be used to override the default proxy setting in BITS
        /// By default BITS is using PROXY_USAGE_PRECONFIG to determines whether to use the user preference proxy usage to discover a proxy object.
        /// The user proxy preference is set in the local policy.
        /// To specify other proxy service, override the default proxy setting in BITS by setting appropriate proxy.
        /// </summary>
        public WebProxy Proxy { get { return _proxy; } set { _proxy = value; } }

        /// <summary>
        /// Gets the GUID of this transfer operation and the underlying BITS job.
        /// </summary>
        public Guid Guid { get { return _guid; } }

        public TransferOperationStatus TransferStatus { get { return _transferStatus; } }

        /// <summary>
        /// The job must hold exactly one file; otherwise this throws and no operation is created.
        /// The priority is set before that check, so even a rejected job is left at foreground
        /// priority.
        /// </summary>
        public BITSFileTransferOperation(BitsJob bitsJob)
        {
            // for now give the job foreground priority
            bitsJob.Priority = JobPriority.ForeGround;

            BitsFiles bitsFiles = bitsJob.EnumFiles();

            Debug.WriteLine($"bitsJob.MinimumRetryDelay {bitsJob.MinimumRetryDelay}", "");

            //we can only assume that there is only one file for now
            if (bitsFiles.Count == 1)
            {
                BitsFile bitsFile = bitsFiles[0];

                string str = bitsFile.RemoteName;
                _remoteUri = new Uri(str);
                _localPathName = bitsFile.LocalName;
                _guid = bitsJob.JobId;
                _bitsJob = bitsJob;
            }
            else
            {
                _exception = new Exception("The BITS job has incorrect number of files.");
                // Throws the exception just stored in _exception through the Exception property.
                throw Exception;
            }
        }

        /// <summary>
        /// Gets or sets the list of custom HTTP headers that will be sent with each request that the job makes.
        /// </summary>
        /// <remarks>If you want to send a Content-Type header for an upload job, you must use this method to specify this header and specify
        /// the content type of the file. You cannot use the <see cref="IBackgroundCopyFile2.SetContentType"/> or <see cref="IBackgroundCopyFile.SetContentType"/> methods to 
        /// set the content type for uploaded files. for non upload job, please especify custom header in this method to overwrite the default. which is "Accept-Encoding: gzip, identity".
        /// </remarks>
        public string CustomHttpHeaders { get { return _bitsJob.CustomHeaders; } set { _bitsJob.CustomHeaders = value; } }

        /// <summary>
        /// Gets and sets the minimum retry delay, in seconds. If a transient error occurs, the BITS service will wait 
        /// at least this long before trying to transfer the file, even if the network is available again.
        /// </summary>
        /// <remarks>Specify a delay because network connections among users may be unreliable and retrying the transfer immediately
        /// can cause the network to become overloaded. In general, for error handling, BITS uses linear backoff i.e., as a job continues to 
        /// fail the length of the delay increases by a factor of five. For example if the delay was initially 1 minutes then the 
        /// second time through it would increase to 5 minutes, then to 25 minutes, etc. BITS continues the job at its minimum priority 
        /// during the delay so higher priority jobs can execute before the current job transfers its file. When the delay is 
        /// satisfied, BITS restores the job to its original priority.
        /// 
        /// Note for download jobs it will try to resume from the bytes which have already been transferred regardless of the MinimunRetryDelay.
        /// For upload jobs it has to re-upload the entire file from begining.
        /// </remarks>
        public uint MinimumRetryDelay { get { return _bitsJob.MinimumRetryDelay; } set { _bitsJob.MinimumRetryDelay = value; } }

        private Exception _exception;

        public Exception Exception { get { return _exception; } internal set { _exception = value; } }

        private IProgress<IFileTransferOperation> _progress;

        public IProgress<IFileTransferOperation> Progress { set { _progress = value; } }

        public uint NoProgressTimeout { get { return _bitsJob.NoProgressTimeout; } set { _bitsJob.NoProgressTimeout = value; } }

        /// <summary>
        /// Start a BITS job.
        /// </summary>
        public void Start()
        {
            //Job can only be started once.
            lock (_bitsJobLock)
            {
                try
                {
                    if (_jobStarted || !IsActive)
                    {
                        Debug.WriteLine(String.Format("Job [{0}] cannot be started.", Guid), GetType().ToString());
                        return;
                    }

                    // Start works only from Waiting. A job that is already Transferring is active
                    // but is not resumed again.
                    if (_transferStatus != TransferOperationStatus.Waiting)
                    {
                        Debug.WriteLine(String.Format("Job [{0}] cannot be started.", Guid), GetType().ToString());
                        return;
                    }

                    // A proxy set by the caller overrides the system's, and its credential is
                    // given for each scheme the proxy may ask with.
                    if (_proxy?.Address != null)
                    {
                        _bitsJob.SetProxySettings(_proxy.Address.Authority);
                        NetworkCredential credential = _proxy.Credentials as NetworkCredential;
                        if (credential != null)
                        {
                            string userName = string.IsNullOrEmpty(credential.Domain) ? credential.UserName : credential.Domain + "\\" + credential.UserName;
                            foreach (AuthenticationScheme scheme in new[] { AuthenticationScheme.Basic, AuthenticationScheme.Digest, AuthenticationScheme.Ntlm, AuthenticationScheme.Negotiate })
                            {
                                _bitsJob.AddCredentials(AuthenticationTarget.Proxy, scheme, userName, credential.Password);
                            }
                        }
                    }

                    // _jobStarted is set only after Resume returns. If Resume throws, the status
                    // becomes Failed, and IsActive then blocks any later Start.
                    _bitsJob.Resume();

                    _jobStarted = true;
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e, GetType().ToString());
                    _exception = e;

                    // Callers learn of the failure only through the progress report and the
                    // Exception property. Start itself does not throw.
                    SetAndRaiseStatusChange(TransferOperationStatus.Failed);
                }

            }
        }

        /// <summary>
        /// Cancel a BITS job.
        /// </summary>
        public void Cancel()
        {
            lock (_bitsJobLock)
            {
                if (IsActive)
                {
                    try
                    {
                        //Cancel the job.
                        _bitsJob.Cancel();

                        // Canceled is set only after the BITS cancel succeeds. If it throws, the
                        // status stays active, so Cancel can be called again.
                        SetAndRaiseStatusChange(TransferOperationStatus.Canceled);

                        Debug.WriteLine(String.Format("Job [{0}] canceled.", Guid), GetType().ToString());
                    }
                    catch (Exception e)
                    {
                        _exception = e;
                        Debug.WriteLine(e, GetType().ToString());
                    }
                }
                else
                {
                    Debug.WriteLine(String.Format("Job [{0}] is no longer active.", Guid), GetType().ToString());
                }
            }
        }

        /// <summary>
        /// Used only to log state transitions.
        /// </summary>
        private JobState? _lastJobState = null;

        /// <summary>
        /// Gets the current transfer status from BITS job and updates the transfer status accordingly.
        /// </summary>
        /// <remarks>This method does not need to be public. This method is called in BITSFileTransferManager.MonitoringBITSJobs() method.
        /// The Manager class calls this method repeatedly to report job status.</remarks>
        internal void UpdateTransferStatus()
        {
            try
            {
                lock (_bitsJobLock)
                {
                    if (!IsActive)
                    {
                        return;
                    }

                    // Logs only when the state differs from the last poll, so that repeated
                    // polling does not flood the debug output.
                    if (_lastJobState == null || (_lastJobState != _bitsJob.State))
                    {
                        Debug.WriteLine(String.Format("State [{0}]", _bitsJob.State), GetType().ToString());
                        _lastJobState = _bitsJob.State;
                    }

                    TransferOperationStatus newStatus;

                    //Convert BITS job state to our state.
                    switch (_bitsJob.State)
                    {
                        // These states all map to Waiting, which keeps the operation active so the
                        // manager keeps polling it.
                        case JobState.Queued:
                        case JobState.Connecting:
                        case JobState.Suspended:
                        case JobState.TransientError:
                        case JobState.Acknowledged:
                            newStatus = TransferOperationStatus.Waiting;
                            break;
                        case JobState.Transferring:
                            newStatus = TransferOperationStatus.Transferring;
                            break;
                        case JobState.Canceled:
                            newStatus = TransferOperationStatus.Canceled;
                            break;
                        // The errored job is canceled to remove it from the BITS queue. If that
                        // Cancel throws, the outer catch leaves the status unchanged, and the next
                        // poll tries again.
                        case JobState.Error:
                            newStatus = TransferOperationStatus.Failed;
                            // The caller learns of the failure through Exception.
                            _exception = new Exception(String.Format("The BITS job [{0}] failed.", Guid));
                            //delete failed job:
                            _bitsJob.Cancel();
                            break;
                        case JobState.Transferred:
                            // Complete runs before the status becomes Completed. If it throws, the
                            // status stays Transferring or Waiting, and the next poll retries.
                            _bitsJob.Complete();
                            newStatus = TransferOperationStatus.Completed;
                            break;
                        // Any other state leaves the status as it is.
                        default:
                            newStatus = _transferStatus;
                            break;
                    }

                    // A status change always produces a report. Byte progress is reported only
                    // while Transferring and only when the byte count moved since the last report,
                    // so polls with no new data stay silent.
                    if (newStatus != _transferStatus)
                    {
                        SetAndRaiseStatusChange(newStatus);
                    }
                    else if (_transferStatus == TransferOperationStatus.Transferring && BytesTransferred != _lastReportedProgress)
                    {
                        _lastReportedProgress = BytesTransferred;
                        // Only update progress if we are actively transferring
                        _progress?.Report(this);
                    }
                }

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex, GetType().ToString());
            }
        }
        /// <summary>
        /// Never reset. Because it starts at 0, the first progress report comes once any bytes have
        /// arrived.
        /// </summary>
        long _lastReportedProgress = 0;
        /// <summary>
        /// Disposes only the wrapped job. It neither cancels the transfer nor changes the status.
        /// </summary>
        public void Dispose()
        {
            if (_bitsJob != null)
            {
                _bitsJob.Dispose();
            }
        }

        /// <summary>
        /// Every caller holds _bitsJobLock, so the progress handler runs while the lock is held.
        /// </summary>
        private void SetAndRaiseStatusChange(TransferOperationStatus newStatus)
        {
            _transferStatus = newStatus;

            //report status back to caller
            _progress?.Report(this);
        }
    }
}
