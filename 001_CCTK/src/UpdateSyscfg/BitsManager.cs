using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace CCTK.UpdateSyscfg
{
    /// <summary>
    /// States of a BITS job, numbered as BG_JOB_STATE.
    /// </summary>
    public enum JobState
    {
        Queued = 0,
        Connecting = 1,
        Transferring = 2,
        Suspended = 3,
        Error = 4,
        TransientError = 5,
        Transferred = 6,
        Acknowledged = 7,
        Canceled = 8
    }

    /// <summary>
    /// Kinds of BITS job, numbered as BG_JOB_TYPE.
    /// </summary>
    public enum JobType
    {
        Download = 0,
        Upload = 1,
        UploadReply = 2
    }

    /// <summary>
    /// Priorities of a BITS job, numbered as BG_JOB_PRIORITY.
    /// </summary>
    public enum JobPriority
    {
        ForeGround = 0,
        High = 1,
        Normal = 2,
        Low = 3
    }

    /// <summary>
    /// Where a BITS error arose, numbered as BG_ERROR_CONTEXT.
    /// </summary>
    public enum ErrorContext
    {
        None = 0,
        UnknownError = 1,
        GeneralQueueManager = 2,
        QueueManagerNotification = 3,
        LocalFile = 4,
        RemoteFile = 5,
        GeneralTransport = 6,
        RemoteApplication = 7
    }

    /// <summary>
    /// Conversions used by the BITS wrappers.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Converts a FILETIME given by BITS to a local DateTime.
        /// </summary>
        internal static DateTime FileTime2DateTime(FILETIME fileTime)
        {
            // The low half is cast to uint so that it is not sign-extended into the high half.
            return DateTime.FromFileTime(((long)fileTime.dwHighDateTime << 32) | (uint)fileTime.dwLowDateTime);
        }
    }

    /// <summary>
    /// The current user's BITS jobs, by job id.
    /// </summary>
    public class BitsJobs : Dictionary<Guid, BitsJob>
    {
    }

    /// <summary>
    /// The files of one BITS job.
    /// </summary>
    public class BitsFiles : List<BitsFile>
    {
    }

    /// <summary>
    /// Wraps the BITS service: creates and lists the current user's jobs and raises an event for
    /// each change BITS reports on the jobs it created.
    /// </summary>
    public class BitsManager : IBackgroundCopyCallback
    {
        /// <summary>
        /// BG_NOTIFY_JOB_TRANSFERRED | BG_NOTIFY_JOB_ERROR | BG_NOTIFY_JOB_MODIFICATION.
        /// </summary>
        private const uint NotifyFlags = 0x0001 | 0x0002 | 0x0008;

        private readonly IBackgroundCopyManager manager;

        public event EventHandler<BitsInterfaceNotificationEventArgs> OnInterfaceError;

        public event EventHandler<NotificationEventArgs> OnJobAdded;

        public event EventHandler<NotificationEventArgs> OnJobModified;

        public event EventHandler<NotificationEventArgs> OnJobRemoved;

        public event EventHandler<NotificationEventArgs> OnJobTransferred;

        public event EventHandler<ErrorNotificationEventArgs> OnJobError;

        /// <summary>
        /// Connects to the BITS service. The service object is made on a thread-pool (MTA)
        /// thread: objects made on the window's STA thread could only be reached through that
        /// thread, which is busy while a download is awaited, and the status polling runs on
        /// pool threads.
        /// </summary>
        public BitsManager()
        {
            manager = Task.Run(() => (IBackgroundCopyManager)new BackgroundCopyManager()).Result;
        }

        /// <summary>
        /// Creates a suspended job and asks BITS to report its changes here. Returns null when
        /// BITS refuses to create the job.
        /// </summary>
        public BitsJob CreateJob(string displayName, JobType jobType)
        {
            Guid jobId;
            IBackgroundCopyJob job;
            try
            {
                manager.CreateJob(displayName, (BG_JOB_TYPE)jobType, out jobId, out job);
            }
            catch (COMException)
            {
                return null;
            }

            job.SetNotifyFlags(NotifyFlags);
            job.SetNotifyInterface(this);

            BitsJob bitsJob = new BitsJob(this, job);
            OnJobAdded?.Invoke(this, new NotificationEventArgs(bitsJob));
            return bitsJob;
        }

        /// <summary>
        /// Lists the jobs of the current user, whichever program created them.
        /// </summary>
        public BitsJobs EnumJobs()
        {
            BitsJobs jobs = new BitsJobs();
            IEnumBackgroundCopyJobs jobEnumerator;
            manager.EnumJobs(0, out jobEnumerator);

            IBackgroundCopyJob job;
            uint fetched;
            while (jobEnumerator.Next(1, out job, out fetched) == 0 && fetched == 1)
            {
                BitsJob bitsJob = new BitsJob(this, job);
                jobs[bitsJob.JobId] = bitsJob;
            }

            return jobs;
        }

        /// <summary>
        /// Raises OnInterfaceError for a failed call on a job, with the text BITS gives for the
        /// error code.
        /// </summary>
        internal void PublishException(BitsJob job, COMException exception)
        {
            string description = string.Empty;
            try
            {
                manager.GetErrorDescription(exception.ErrorCode, Convert.ToUInt32(Thread.CurrentThread.CurrentUICulture.LCID), out description);
            }
            catch (COMException)
            {
                description = exception.Message;
            }

            OnInterfaceError?.Invoke(this, new BitsInterfaceNotificationEventArgs(job, exception, description));
        }

        /// <summary>
        /// Raises OnJobRemoved once a job has been cancelled or completed.
        /// </summary>
        internal void PublishRemoved(BitsJob job)
        {
            OnJobRemoved?.Invoke(this, new NotificationEventArgs(job));
        }

        void IBackgroundCopyCallback.JobTransferred(IBackgroundCopyJob pJob)
        {
            OnJobTransferred?.Invoke(this, new NotificationEventArgs(new BitsJob(this, pJob)));
        }

        void IBackgroundCopyCallback.JobError(IBackgroundCopyJob pJob, IBackgroundCopyError pError)
        {
            BitsJob job = new BitsJob(this, pJob);
            OnJobError?.Invoke(this, new ErrorNotificationEventArgs(job, new BitsError(job, pError)));
        }

        void IBackgroundCopyCallback.JobModification(IBackgroundCopyJob pJob, uint dwReserved)
        {
            OnJobModified?.Invoke(this, new NotificationEventArgs(new BitsJob(this, pJob)));
        }
    }

    /// <summary>
    /// One BITS job. Failed calls throw COMException to the caller.
    /// </summary>
    public class BitsJob : IDisposable
    {
        private readonly BitsManager manager;
        private IBackgroundCopyJob job;

        internal BitsJob(BitsManager manager, IBackgroundCopyJob job)
        {
            this.manager = manager;
            this.job = job;
        }

        public Guid JobId
        {
            get
            {
                Guid jobId;
                job.GetId(out jobId);
                return jobId;
            }
        }

        public JobState State
        {
            get
            {
                BG_JOB_STATE state;
                job.GetState(out state);
                return (JobState)state;
            }
        }

        public string DisplayName
        {
            get
            {
                string displayName;
                job.GetDisplayName(out displayName);
                return displayName;
            }
        }

        /// <summary>
        /// The extra HTTP headers sent with each request, each ending with CRLF (BITS 2.5 and
        /// later).
        /// </summary>
        public string CustomHeaders
        {
            get
            {
                string headers;
                ((IBackgroundCopyJobHttpOptions)job).GetCustomHeaders(out headers);
                return headers;
            }
            set
            {
                ((IBackgroundCopyJobHttpOptions)job).SetCustomHeaders(value);
            }
        }

        public JobPriority Priority
        {
            get
            {
                BG_JOB_PRIORITY priority;
                job.GetPriority(out priority);
                return (JobPriority)priority;
            }
            set
            {
                job.SetPriority((BG_JOB_PRIORITY)value);
            }
        }

        /// <summary>
        /// Seconds BITS waits after a transient error before it tries again.
        /// </summary>
        public uint MinimumRetryDelay
        {
            get
            {
                uint seconds;
                job.GetMinimumRetryDelay(out seconds);
                return seconds;
            }
            set
            {
                job.SetMinimumRetryDelay(value);
            }
        }

        /// <summary>
        /// Seconds without progress after which BITS moves a job in transient error to error.
        /// </summary>
        public uint NoProgressTimeout
        {
            get
            {
                uint seconds;
                job.GetNoProgressTimeout(out seconds);
                return seconds;
            }
            set
            {
                job.SetNoProgressTimeout(value);
            }
        }

        public JobProgress Progress
        {
            get
            {
                BG_JOB_PROGRESS progress;
                job.GetProgress(out progress);
                return new JobProgress(progress);
            }
        }

        public void AddFile(string remoteName, string localName)
        {
            job.AddFile(remoteName, localName);
        }

        public BitsFiles EnumFiles()
        {
            BitsFiles files = new BitsFiles();
            IEnumBackgroundCopyFiles fileEnumerator;
            job.EnumFiles(out fileEnumerator);

            IBackgroundCopyFile file;
            uint fetched;
            while (fileEnumerator.Next(1, out file, out fetched) == 0 && fetched == 1)
            {
                files.Add(new BitsFile(this, file));
            }

            return files;
        }

        /// <summary>
        /// Sends the job through the given proxies ("host:port", space separated) instead of the
        /// ones the system would choose.
        /// </summary>
        public void SetProxySettings(string proxyList)
        {
            job.SetProxySettings(BG_JOB_PROXY_USAGE.BG_JOB_PROXY_USAGE_OVERRIDE, proxyList, null);
        }

        /// <summary>
        /// Gives BITS a user name and password to answer the given party's challenge with the
        /// given scheme (BITS 1.5 and later).
        /// </summary>
        public void AddCredentials(AuthenticationTarget target, AuthenticationScheme scheme, string userName, string password)
        {
            BG_AUTH_CREDENTIALS credentials = new BG_AUTH_CREDENTIALS();
            credentials.Target = (BG_AUTH_TARGET)target;
            credentials.Scheme = (BG_AUTH_SCHEME)scheme;
            credentials.Credentials.Basic.UserName = userName;
            credentials.Credentials.Basic.Password = password;
            ((IBackgroundCopyJob2)job).SetCredentials(ref credentials);
        }

        public void Resume()
        {
            job.Resume();
        }

        /// <summary>
        /// Removes the job and its temporary files from the queue.
        /// </summary>
        public void Cancel()
        {
            job.Cancel();
            manager.PublishRemoved(this);
        }

        /// <summary>
        /// Renames the downloaded files to their local names and removes the job from the queue.
        /// </summary>
        public void Complete()
        {
            job.Complete();
            manager.PublishRemoved(this);
        }

        internal void PublishException(COMException exception)
        {
            manager.PublishException(this, exception);
        }

        /// <summary>
        /// Releases the COM job; the BITS job itself is left as it is.
        /// </summary>
        public void Dispose()
        {
            if (job != null)
            {
                Marshal.ReleaseComObject(job);
                job = null;
            }
        }
    }

    /// <summary>
    /// Byte counts of a job.
    /// </summary>
    public class JobProgress
    {
        private BG_JOB_PROGRESS jobProgress;

        internal JobProgress(BG_JOB_PROGRESS jobProgress)
        {
            this.jobProgress = jobProgress;
        }

        /// <summary>
        /// 0 while BITS does not know the size yet (it reports ulong.MaxValue then).
        /// </summary>
        public ulong BytesTotal
        {
            get
            {
                if (jobProgress.BytesTotal == ulong.MaxValue)
                {
                    return 0;
                }
                return jobProgress.BytesTotal;
            }
        }

        public ulong BytesTransferred
        {
            get
            {
                return jobProgress.BytesTransferred;
            }
        }
    }

    /// <summary>
    /// One file of a job. A failed read is published on the job and gives an empty name.
    /// </summary>
    public class BitsFile
    {
        private readonly BitsJob job;
        private readonly IBackgroundCopyFile file;

        internal BitsFile(BitsJob job, IBackgroundCopyFile file)
        {
            this.job = job;
            this.file = file;
        }

        public string RemoteName
        {
            get
            {
                string remoteName = string.Empty;
                try
                {
                    file.GetRemoteName(out remoteName);
                }
                catch (COMException commException)
                {
                    job.PublishException(commException);
                }
                return remoteName;
            }
        }

        public string LocalName
        {
            get
            {
                string localName = string.Empty;
                try
                {
                    file.GetLocalName(out localName);
                }
                catch (COMException commException)
                {
                    job.PublishException(commException);
                }
                return localName;
            }
        }
    }
}
