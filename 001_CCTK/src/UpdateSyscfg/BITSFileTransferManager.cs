/*
 * Manages background downloads through BITS for one application ID. Each download becomes a BITS
 * job named from a salted MD5 of the app ID and URL, wrapped in a BITSFileTransferOperation and
 * kept in a shared list. Initialize must run first: it cancels jobs left under the same naming
 * scheme, then starts a one-second timer that polls each listed operation for its status. BITS
 * notifications find the operation by job GUID and refresh it too, so status arrives both by push
 * and by poll. Inserts, lookups and timer snapshots lock the list because pool threads reach it
 * from the timer and from job creation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace CCTK.UpdateSyscfg
{
    class BITSFileTransferManager : IFileTransferManager, ITransferManager, IDisposable
    {
        /// <summary>
        /// Timer period in milliseconds between status polls of all tracked operations.
        /// </summary>
        private const int JOB_UPDATE_INTERVAL = 1000;
        /// <summary>
        /// Separates the fixed prefix from the hash in job names, giving prefix, '.', then 32 hex
        /// digits.
        /// </summary>
        private const char JOB_NAME_SEPERATOR = '.';

        private System.Timers.Timer _updateJobTimer;
        private string _appID;
        /// <summary>
        /// Operations created by this instance, newest first; also the lock object for inserts,
        /// lookups and timer snapshots.
        /// </summary>
        private List<IFileTransferOperation> _fileTransferOperations;
        /// <summary>
        /// Creates and enumerates jobs and raises the job notifications that the constructor
        /// subscribes to.
        /// </summary>
        private BitsManager _BITS;

        public BITSFileTransferManager(string appID)
        {
            // All six notifications are wired here, before any job exists; the status timer only
            // starts in Initialize.
            Debug.WriteLine("BITSFileTransferManager ["+appID+"] initialized.", this.GetType().ToString());

            _appID = appID;

            _fileTransferOperations = new List<IFileTransferOperation>();

            _BITS = new BitsManager();
            _BITS.OnInterfaceError += BITS_OnInterfaceError;
            _BITS.OnJobAdded += BITS_OnJobAdded;
            _BITS.OnJobModified += BITS_OnJobModified;
            _BITS.OnJobRemoved += BITS_OnJobRemoved;
            _BITS.OnJobTransferred += BITS_OnJobTransferred;
            _BITS.OnJobError += BITS_OnJobError;
        }

        #region Implement Interface IFileTransferManager
        public bool Initialize()
        {
            // Stale jobs are cancelled before the timer starts, so the first poll only sees
            // operations created by this instance. Exceptions from enumerating jobs propagate, and
            // the timer is then never started; otherwise the method returns true.
            ReloadAndCancelExistingBITSJobs();

            // Elapsed fires on a pool thread and repeats by default, so polls can run at the same
            // time as BITS events and CreateOperationAsync.
            _updateJobTimer = new System.Timers.Timer();
            _updateJobTimer.Elapsed += new ElapsedEventHandler(UpdateJobTimerCallback);
            _updateJobTimer.Interval = JOB_UPDATE_INTERVAL;
            _updateJobTimer.Enabled = true;

            return true;
        }

        public async Task<IFileTransferOperation> CreateOperationAsync(Uri remoteUri, string localPathName, IProgress<IFileTransferOperation> progress)
        {
            // Job creation runs on a pool thread. The result is null when BITS doesn't create the
            // job; other failures are rethrown and fault the task. The continuation does not go
            // back to the caller's context, so a caller that blocks on the result (the sync tab,
            // on the window's thread) does not wait on itself.
            return await Task<IFileTransferOperation>.Factory.StartNew(() =>
            {
                Debug.WriteLine(string.Format("Download [{0}] to [{1}]", remoteUri, localPathName), this.GetType().ToString());

                try
                {
                    // A null result means BITS returned no job, and nothing is added to the list
                    // in that case.
                    var fileTransferOperation = CreateBITSTransferOperation(remoteUri, localPathName);
                    if (fileTransferOperation != null)
                    {
                        // Progress is set before the operation is published in the list, so the
                        // first poll or event that finds it already has the reporter.
                        fileTransferOperation.Progress = progress;
                        lock (_fileTransferOperations)
                        {
                            // Inserting at index 0 keeps the newest download first in the list
                            // handed out by GetOperationListAsync.
                            _fileTransferOperations.Insert(0, fileTransferOperation);
                        }
                    }
                    return (IFileTransferOperation)fileTransferOperation;
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e, this.GetType().ToString());
                    throw;
                }
            }).ConfigureAwait(false);
        }

        public Task<IReadOnlyList<ITransferOperation>> GetOperationListAsync()
        {
            // AsReadOnly wraps the live list rather than copying it, so later inserts show up in
            // the returned view.
            return Task.FromResult((IReadOnlyList<ITransferOperation>)_fileTransferOperations.AsReadOnly());
        }
        #endregion
        #region BITS Events
        void BITS_OnInterfaceError(object ender, BitsInterfaceNotificationEventArgs e)
        {
            // Each notification handler logs and then refreshes the matching operation; a job with
            // no entry in the list is ignored through the null check.
            Debug.WriteLine(string.Format("[{0}] [{1}]", e.Job.JobId, e.Description), this.GetType().ToString());

            var operation = SelectTransferOperationByJob(e.Job);
            operation?.UpdateTransferStatus();
        }

        void BITS_OnJobAdded(object ender, NotificationEventArgs e)
        {
            Debug.WriteLine(string.Format("[{0}] added.", e.Job.JobId), this.GetType().ToString());

            var operation = SelectTransferOperationByJob(e.Job);
            operation?.UpdateTransferStatus();
        }

        void BITS_OnJobModified(object ender, NotificationEventArgs e)
        {
            Debug.WriteLine(string.Format("[{0}] modified [{1}].", e.Job.JobId, e.Job.State), this.GetType().ToString());

            var operation = SelectTransferOperationByJob(e.Job);
            operation?.UpdateTransferStatus();
        }

        void BITS_OnJobRemoved(object ender, NotificationEventArgs e)
        {
            Debug.WriteLine(string.Format("[{0}] removed.", e.Job.JobId), this.GetType().ToString());

            var operation = SelectTransferOperationByJob(e.Job);
            operation?.UpdateTransferStatus();
        }

        void BITS_OnJobTransferred(object ender, NotificationEventArgs e)
        {
            Debug.WriteLine(string.Format("[{0}] transfered.", e.Job.JobId), this.GetType().ToString());

            var operation = SelectTransferOperationByJob(e.Job);
            operation?.UpdateTransferStatus();
        }

        void BITS_OnJobError(object ender, ErrorNotificationEventArgs e)
        {
            // The error details are only logged; the operation reads its new state itself through
            // UpdateTransferStatus.
            Debug.WriteLine(string.Format("[{0}] error [{1}].", e.Job.JobId, e.Error), this.GetType().ToString());

            var operation = SelectTransferOperationByJob(e.Job);
            if (operation != null)
            {
                operation.UpdateTransferStatus();
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Matches an operation's Guid against the BITS JobId. Returns null when nothing matches or
        /// when the match is not a BITSFileTransferOperation.
        /// </summary>
        private BITSFileTransferOperation SelectTransferOperationByJob(BitsJob job)
        {
            IFileTransferOperation operation;
            lock (_fileTransferOperations)
            {
                operation = _fileTransferOperations.FirstOrDefault(o => o.Guid == job.JobId);
            }

            if (operation != null)
            {
                return operation as BITSFileTransferOperation;
            }
            return null;
        }

        private BITSFileTransferOperation CreateBITSTransferOperation(Uri remoteUri, string localPathName)
        {
            // The same app ID and URL always give the same name, which is how
            // ReloadAndCancelExistingBITSJobs recognises this job on a later run.
            var jobName = MakeBITSJobName(remoteUri.ToString());
            var job = _BITS.CreateJob(jobName, JobType.Download);
            if (job != null)
            {
                // If setting the header or adding the file throws, the job is cancelled before the
                // exception is rethrown, so the half-built job is not left in BITS.
                try
                {
                    // The header line ends with a newline because BITS takes custom headers as
                    // newline-separated lines.
                    job.CustomHeaders = "User-Agent: " + _appID + Environment.NewLine;
                    job.AddFile(remoteUri.ToString(), localPathName);

                    var fileTransferOperation = new BITSFileTransferOperation(job);
                    return fileTransferOperation;
                }
                catch (Exception e)
                {
                    Debug.WriteLine(e, GetType().ToString());
                    job.Cancel();
                    throw;
                }
            }
            else
            {
                Debug.WriteLine("Failed to add file. Job canceled.", this.GetType().ToString());
                return null;
            }
        }

        //Reload all existing BITFJobs corresponding to APP_ID 
        //And Cancel those jobs due to previous cancellation
        private void ReloadAndCancelExistingBITSJobs()
        {
            // Walks every job BITS enumerates, including other applications' jobs. A job is
            // cancelled only when its display name equals the name rebuilt from its own remote URL
            // with this app ID, so jobs from other apps or other app IDs stay untouched.
            var jobs = _BITS.EnumJobs();
            int jobRecoveryCounter = 0;
            foreach (var job in jobs)
            {
                try
                {
                    // Reading RemoteUri needs the wrapper; if building it or reading the URI
                    // throws, the catch below decides by prefix alone.
                    using (var fileTransferOperation = new BITSFileTransferOperation(job.Value))
                    {
                        //If Job.DisplayName matches the job name built for this app and URL, cancel it.
                        var jobName = MakeBITSJobName(fileTransferOperation.RemoteUri.ToString());
                        if (job.Value.DisplayName.Equals(jobName))
                        {
                            fileTransferOperation.Cancel();
                            Debug.WriteLine(string.Format("Canceling [{0}] [{1}]", fileTransferOperation.Guid, fileTransferOperation.RemoteUri), this.GetType().ToString());
                            // Counts the cancelled jobs for the log line after the loop.
                            ++jobRecoveryCounter;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any job named by this manager that can't be wrapped or read is cancelled.
                    Debug.WriteLine("Something wrong with this job [" + job.Value.DisplayName + "]. Cancelling." , this.GetType().ToString());
                    Debug.WriteLine(e, this.GetType().ToString());

                    //Remove Bad jobs that could confuse UpdateSyscfg
                    if (job.Value.DisplayName.StartsWith("DCC" + JOB_NAME_SEPERATOR, StringComparison.Ordinal))
                    {
                        job.Value.Cancel();
                    }
                }
            }

            Debug.WriteLine(string.Format("[{0}] jobs recovered.", jobRecoveryCounter), this.GetType().ToString());
        }

        private string MakeBITSJobName(string url)
        {
            // The app ID and URL are joined with no separator before hashing; the result is the
            // prefix, '.', and 32 uppercase hex digits.
            return "DCC" + JOB_NAME_SEPERATOR + MD5WithSalt(_appID + url);
        }

        private void UpdateJobTimerCallback(Object sender, ElapsedEventArgs e)
        {
            List<IFileTransferOperation> operations;
            lock (_fileTransferOperations)
            {
                // The list is copied under the lock and polled outside it, so slow status calls
                // don't block BITS events or CreateOperationAsync waiting on the lock.
                operations = _fileTransferOperations.ToList();
            }
            foreach (var operation in operations)
            {
                if (operation is BITSFileTransferOperation)
                {
                    ((BITSFileTransferOperation)operation).UpdateTransferStatus();
                }
            }
        }
        #endregion

        #region Hash
        public static string MD5(string str)
        {
            // Encodes as UTF-16LE, two bytes per char, so a buffer of Length*2 is exact; "A"
            // becomes the bytes 41 00 before hashing.
            var encoder = Encoding.Unicode.GetEncoder();
            byte[] bytes = new byte[str.Length * 2];
            encoder.GetBytes(str.ToCharArray(), 0, str.Length, bytes, 0, true);

            using (var md5 = new MD5CryptoServiceProvider())
            {
                byte[] hash = md5.ComputeHash(bytes);
                var builder = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // X2 gives two uppercase hex digits per byte and keeps leading zeros, so 0x0A
                    // becomes "0A" and 16 bytes give 32 characters.
                    builder.Append(hash[i].ToString("X2"));
                }
                return builder.ToString();
            }
        }

        public static string MD5(string str, string salt)
        {
            // Hashes str, then salt, then the salt's own hex hash, joined: for str "x" and salt
            // "s" the input is "xs" followed by MD5("s").
            return MD5(str + salt + MD5(salt));
        }

        public static string MD5WithSalt(string str)
        {
            // Changing this salt changes every job name, and stale jobs from earlier runs then
            // only match the prefix fallback in ReloadAndCancelExistingBITSJobs.
            return MD5(str, "<JOB_NAME_SALT>");
        }
        #endregion

        #region Implement Interface IDisposable
        public void Dispose()
        {
            // Cancels each tracked operation whatever its state, without filtering finished ones.
            foreach(var operation in _fileTransferOperations)
            {
                operation.Cancel();
            }
        }
        #endregion
    }
}
