/*
 * Wraps BITS COM error and file objects and defines the event-argument types that carry jobs,
 * errors and interface failures to subscribers. BitsError reads its values from the
 * IBackgroundCopyError again on each property access. A COMException is passed to the owning job
 * through PublishException, and the property then returns a fallback instead of throwing. The
 * event-argument classes only hold what their internal constructors receive. BitsFileInfo wraps a
 * BG_FILE_INFO struct, either one received from BITS or one built from a remote and local name,
 * and hands the struct back through an internal property.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace CCTK.UpdateSyscfg
{
    #region Wrapper Classes

    #region BitsError
    //--------------------------------------------------------------------------
    //BitsError
    //--------------------------------------------------------------------------
    public class BitsError
    {
        #region Constructor
        internal BitsError(BitsJob job, IBackgroundCopyError error)
        {
            // Only the error is checked for null; the job is stored as given and is used only to
            // publish COM failures.
            if (error == null)
            {
                throw new ArgumentNullException("error", "Parameter IBackgroundCopyError cannot be a null reference");
            }

            this.error = error;
            this.job = job;
        }
        #endregion

        #region Properties
        public string Description
        {
            // The text comes in the current thread's UI culture, whose LCID is passed as the
            // language ID. On a COM failure the exception goes to the job and the empty string is
            // returned.
            get
            {
                string description = string.Empty;

                try
                {
                    error.GetErrorDescription(Convert.ToUInt32(Thread.CurrentThread.CurrentUICulture.LCID), out description);
                }
                catch (COMException commException)
                {
                    job.PublishException(commException);
                }

                return description;
            }
        }

        public string ContextDescription
        {
            // Same lookup and fallback as Description, but for the text describing the context in
            // which the error happened.
            get
            {
                string contextDescription = string.Empty;

                try
                {
                    error.GetErrorContextDescription(Convert.ToUInt32(Thread.CurrentThread.CurrentUICulture.LCID), out contextDescription);
                }
                catch (COMException commException)
                {
                    job.PublishException(commException);
                }

                return contextDescription;
            }
        }

        public string Protocol
        {
            // Returns the protocol BITS reports for the failed file, or the empty string when the
            // COM call fails.
            get
            {
                string protocol = string.Empty;

                try
                {
                    error.GetProtocol(out protocol);
                }
                catch (COMException commException)
                {
                    job.PublishException(commException);
                }

                return protocol;
            }
        }

        public BitsFile File
        {
            // Each read builds a new BitsFile wrapper around the file BITS names for this error;
            // the result is null when BITS cannot supply it.
            get
            {

                try
                {
                    IBackgroundCopyFile file;
                    error.GetFile(out file);
                    return new BitsFile(job, file);
                }
                catch (COMException commException)
                {
                    job.PublishException(commException);
                }

                return null;
            }
        }

        public ErrorContext ErrorContext
        {
            // Calls GetError and keeps only the context, casting the BG_ERROR_CONTEXT number
            // straight to ErrorContext, so the two enums must share numeric values. UnknownError
            // is the fallback on a COM failure.
            get
            {
                try
                {
                    BG_ERROR_CONTEXT errorContext;
                    int errorCode;
                    error.GetError(out errorContext, out errorCode);

                    return (ErrorContext)errorContext;
                }
                catch (COMException commException)
                {
                    job.PublishException(commException);
                }

                return ErrorContext.UnknownError;
            }
        }

        public int ErrorCode
        {
            // Uses the same GetError call as ErrorContext but keeps only the code, so reading both
            // properties calls BITS twice.
            get
            {
                BG_ERROR_CONTEXT errorContext;
                int errorCode = 0;

                try
                {
                    error.GetError(out errorContext, out errorCode);
                    return errorCode;
                }
                catch (COMException commException)
                {
                    job.PublishException(commException);
                }
                return errorCode;
            }
        }
        #endregion

        #region Members
        /// <summary>
        /// Set once in the constructor and never null afterwards.
        /// </summary>
        IBackgroundCopyError error;

        /// <summary>
        /// Owning job; it receives COM failures through PublishException.
        /// </summary>
        BitsJob job;
        #endregion
    }

    #endregion
    #region Event Arguments
    //--------------------------------------------------------------------------
    //JobNotificationEventArgs
    //--------------------------------------------------------------------------
    public class JobNotificationEventArgs : EventArgs
    {
    }

    //--------------------------------------------------------------------------
    //JobErrorNotificationEventArgs
    //--------------------------------------------------------------------------
    public class JobErrorNotificationEventArgs : JobNotificationEventArgs
    {
        #region Constructor
        /// <summary>
        /// Derives from the empty base and not from NotificationEventArgs, so it carries an error
        /// with no job attached.
        /// </summary>
        internal JobErrorNotificationEventArgs(BitsError error)
        {
            this.error = error;
        }
        #endregion

        #region Properties
        public BitsError Error
        {
            get
            {
                return error;
            }
        }
        #endregion

        #region Members
        BitsError error;
        #endregion
    }

    //--------------------------------------------------------------------------
    //NotificationEventArgs
    //--------------------------------------------------------------------------
    public class NotificationEventArgs : JobNotificationEventArgs
    {
        #region Constructor
        internal NotificationEventArgs(BitsJob job)
        {
            this.job = job;
        }
        #endregion

        #region Properties
        public BitsJob Job
        {
            get
            {
                return job;
            }
        }
        #endregion

        #region Members
        BitsJob job;
        #endregion
    }

    //--------------------------------------------------------------------------
    //ErrorNotificationEventArgs
    //--------------------------------------------------------------------------
    public class ErrorNotificationEventArgs : NotificationEventArgs
    {
        #region Constructor
        /// <summary>
        /// Adds the error to the job-carrying base; BITSFileTransferManager's error handler reads
        /// both Job and Error from it.
        /// </summary>
        internal ErrorNotificationEventArgs(BitsJob job, BitsError error)
            : base(job)
        {
            this.error = error;
        }
        #endregion

        #region Properties
        public BitsError Error
        {
            get
            {
                return error;
            }
        }
        #endregion

        #region Members
        BitsError error;
        #endregion
    }

    //--------------------------------------------------------------------------
    //BitsInterfaceNotificationEventArgs
    //--------------------------------------------------------------------------
    public class BitsInterfaceNotificationEventArgs : NotificationEventArgs
    {
        #region Constructor
        internal BitsInterfaceNotificationEventArgs(BitsJob job, COMException exception, string description)
            : base(job)
        {
            // Message and HResult read from the stored exception on each access, so they need a
            // non-null exception, while Description does not.
            this.description = description;
            this.exception = exception;
        }
        #endregion

        #region Properties
        public string Message
        {
            get
            {
                return exception.Message;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        public int HResult
        {
            get
            {
                // COMException.ErrorCode is the failing HRESULT; failure codes have the high bit
                // set and so show as negative ints.
                return exception.ErrorCode;
            }
        }

        #endregion

        #region Members
        COMException exception;

        string description;
        #endregion
    }
    #endregion
    #region BITSFiles
    //--------------------------------------------------------------------------
    //BitsFileInfo
    //--------------------------------------------------------------------------
    public class BitsFileInfo
    {
        #region Constructor
        internal BitsFileInfo(BG_FILE_INFO fileInfo)
        {
            // BG_FILE_INFO is a struct, so the value received is copied into this field.
            this.fileInfo = fileInfo;
        }

        public BitsFileInfo(string remoteName, string localName)
        {
            // Lets callers build a file pair without handling the internal interop struct.
            fileInfo = new BG_FILE_INFO();
            fileInfo.RemoteName = remoteName;
            fileInfo.LocalName = localName;
        }
        #endregion

        #region Properties
        public string RemoteName
        {
            get
            {
                return fileInfo.RemoteName;
            }
        }

        public string LocalName
        {
            get
            {
                return fileInfo.LocalName;
            }
        }

        #endregion

        #region Internal Properties
        internal BG_FILE_INFO _BG_FILE_INFO
        {
            // Returns a copy of the struct, so changes made to the returned value don't reach this
            // wrapper.
            get
            {
                return fileInfo;
            }
        }
        #endregion

        #region Members
        BG_FILE_INFO fileInfo;
        #endregion
    }

    #endregion
    #endregion
}
