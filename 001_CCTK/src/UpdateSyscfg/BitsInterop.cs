/*
 * Declares the managed views of the BITS COM types, so that the wrappers can create the service
 * object, drive jobs and receive notifications. Creating BackgroundCopyManager with new makes the
 * runtime instantiate the service, and casting it to IBackgroundCopyManager queries for that
 * interface. Jobs, enumerators, files and errors then come back through out parameters. For void
 * methods the runtime turns a failing HRESULT into an exception, while the two Next methods return
 * the raw HRESULT. The structs and enums are laid out and numbered like the native definitions,
 * because the wrappers cast straight between them and their own public enums.
 */
using System;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace CCTK.UpdateSyscfg
{
    // The COM declarations of the Windows Background Intelligent Transfer Service (bits.h,
    // bits1_5.h, bits2_5.h) that the BITS wrapper calls. Each interface lists every method of its
    // native vtable, in native order, so that the slots line up.

    /// <summary>
    /// The BITS service's job manager.
    /// </summary>
    [ComImport]
    [Guid("4991D34B-80A1-4291-83B6-3328366B9097")]
    [ClassInterface(ClassInterfaceType.None)]
    internal class BackgroundCopyManager
    {
    }

    /// <summary>
    /// Casting a BackgroundCopyManager instance to this interface is a QueryInterface for this
    /// Guid, so a wrong Guid makes that cast throw InvalidCastException.
    /// </summary>
    [ComImport]
    [Guid("5CE34C0D-0DC9-4C1F-897C-DAA1B78CEE7C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyManager
    {
        /// <summary>
        /// Both the id and the job come back through out parameters; BitsManager.CreateJob catches
        /// the COMException a refusal raises here and returns null.
        /// </summary>
        void CreateJob([MarshalAs(UnmanagedType.LPWStr)] string DisplayName, BG_JOB_TYPE Type, out Guid pJobId, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob ppJob);

        void GetJob(ref Guid jobID, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob ppJob);

        /// <summary>
        /// BitsManager passes 0 as dwFlags and reads the enumerator one job at a time.
        /// </summary>
        void EnumJobs(uint dwFlags, [MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyJobs ppEnum);

        /// <summary>
        /// hResult is the code from COMException.ErrorCode, and the wrapper passes the UI culture's
        /// LCID as LanguageId; when this call itself throws, the wrapper falls back to the
        /// exception's message.
        /// </summary>
        void GetErrorDescription(int hResult, uint LanguageId, [MarshalAs(UnmanagedType.LPWStr)] out string pErrorDescription);
    }

    [ComImport]
    [Guid("37668D37-507E-4160-9316-26306D150B12")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyJob
    {
        /// <summary>
        /// SizeParamIndex = 0 tells the marshaller that cFileCount gives the length of pFileSet, so
        /// for two files cFileCount must be 2 and the array goes across as two native BG_FILE_INFO
        /// structs.
        /// </summary>
        void AddFileSet(uint cFileCount, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] BG_FILE_INFO[] pFileSet);

        void AddFile([MarshalAs(UnmanagedType.LPWStr)] string RemoteUrl, [MarshalAs(UnmanagedType.LPWStr)] string LocalName);

        void EnumFiles([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyFiles pEnum);

        void Suspend();

        void Resume();

        void Cancel();

        void Complete();

        void GetId(out Guid pVal);

        /// <summary>
        /// This shares its name with Object.GetType but takes an out parameter, so it is a separate
        /// overload, and a call with an argument reaches this slot.
        /// </summary>
        void GetType(out BG_JOB_TYPE pVal);

        void GetProgress(out BG_JOB_PROGRESS pVal);

        void GetTimes(out BG_JOB_TIMES pVal);

        void GetState(out BG_JOB_STATE pVal);

        void GetError([MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyError ppError);

        void GetOwner([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetDisplayName([MarshalAs(UnmanagedType.LPWStr)] string Val);

        void GetDisplayName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string Val);

        void GetDescription([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetPriority(BG_JOB_PRIORITY Val);

        void GetPriority(out BG_JOB_PRIORITY pVal);

        void SetNotifyFlags(uint Val);

        void GetNotifyFlags(out uint pVal);

        /// <summary>
        /// BitsManager passes itself here; the runtime gives BITS a COM wrapper of that object, and
        /// BITS later calls the IBackgroundCopyCallback methods through it.
        /// </summary>
        void SetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] object Val);

        void GetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] out object pVal);

        void SetMinimumRetryDelay(uint Seconds);

        void GetMinimumRetryDelay(out uint Seconds);

        void SetNoProgressTimeout(uint Seconds);

        void GetNoProgressTimeout(out uint Seconds);

        void GetErrorCount(out uint Errors);

        /// <summary>
        /// The wrapper passes OVERRIDE with a proxy list and null for the bypass list; null is
        /// marshalled as a null pointer.
        /// </summary>
        void SetProxySettings(BG_JOB_PROXY_USAGE ProxyUsage, [MarshalAs(UnmanagedType.LPWStr)] string ProxyList, [MarshalAs(UnmanagedType.LPWStr)] string ProxyBypassList);

        void GetProxySettings(out BG_JOB_PROXY_USAGE pProxyUsage, [MarshalAs(UnmanagedType.LPWStr)] out string pProxyList, [MarshalAs(UnmanagedType.LPWStr)] out string pProxyBypassList);

        void TakeOwnership();
    }

    /// <summary>
    /// BITS 1.5 job: the methods of IBackgroundCopyJob, then its own, of which the wrapper calls
    /// SetCredentials.
    /// </summary>
    [ComImport]
    [Guid("54B50739-686F-45EB-9DFF-D6A9A0FAA9AF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyJob2
    {
        /// <summary>
        /// The base methods are written out again because a ComImport interface that inherited
        /// IBackgroundCopyJob would not carry them into its own vtable, and SetCredentials would
        /// then land in the wrong slot.
        /// </summary>
        void AddFileSet(uint cFileCount, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] BG_FILE_INFO[] pFileSet);

        void AddFile([MarshalAs(UnmanagedType.LPWStr)] string RemoteUrl, [MarshalAs(UnmanagedType.LPWStr)] string LocalName);

        void EnumFiles([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyFiles pEnum);

        void Suspend();

        void Resume();

        void Cancel();

        void Complete();

        void GetId(out Guid pVal);

        void GetType(out BG_JOB_TYPE pVal);

        void GetProgress(out BG_JOB_PROGRESS pVal);

        void GetTimes(out BG_JOB_TIMES pVal);

        void GetState(out BG_JOB_STATE pVal);

        void GetError([MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyError ppError);

        void GetOwner([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetDisplayName([MarshalAs(UnmanagedType.LPWStr)] string Val);

        void GetDisplayName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string Val);

        void GetDescription([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void SetPriority(BG_JOB_PRIORITY Val);

        void GetPriority(out BG_JOB_PRIORITY pVal);

        void SetNotifyFlags(uint Val);

        void GetNotifyFlags(out uint pVal);

        void SetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] object Val);

        void GetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] out object pVal);

        void SetMinimumRetryDelay(uint Seconds);

        void GetMinimumRetryDelay(out uint Seconds);

        void SetNoProgressTimeout(uint Seconds);

        void GetNoProgressTimeout(out uint Seconds);

        void GetErrorCount(out uint Errors);

        void SetProxySettings(BG_JOB_PROXY_USAGE ProxyUsage, [MarshalAs(UnmanagedType.LPWStr)] string ProxyList, [MarshalAs(UnmanagedType.LPWStr)] string ProxyBypassList);

        void GetProxySettings(out BG_JOB_PROXY_USAGE pProxyUsage, [MarshalAs(UnmanagedType.LPWStr)] out string pProxyList, [MarshalAs(UnmanagedType.LPWStr)] out string pProxyBypassList);

        void TakeOwnership();

        void SetNotifyCmdLine([MarshalAs(UnmanagedType.LPWStr)] string prog, [MarshalAs(UnmanagedType.LPWStr)] string parameters);

        void GetNotifyCmdLine([MarshalAs(UnmanagedType.LPWStr)] out string prog, [MarshalAs(UnmanagedType.LPWStr)] out string parameters);

        /// <summary>
        /// These two methods take raw pointers with no marshalling, so any caller would have to
        /// allocate and free the buffers itself.
        /// </summary>
        void GetReplyProgress(IntPtr progress);

        void GetReplyData(IntPtr pBuffer, out ulong pLength);

        void SetReplyFileName([MarshalAs(UnmanagedType.LPWStr)] string filename);

        void GetReplyFileName([MarshalAs(UnmanagedType.LPWStr)] out string pFilename);

        /// <summary>
        /// Because the struct is passed by ref, the native method receives its address.
        /// </summary>
        void SetCredentials(ref BG_AUTH_CREDENTIALS cred);

        void RemoveCredentials(BG_AUTH_TARGET target, BG_AUTH_SCHEME scheme);
    }

    /// <summary>
    /// BITS 2.5 HTTP options of a job, of which the wrapper calls Get/SetCustomHeaders.
    /// </summary>
    [ComImport]
    [Guid("F1BD1079-9F01-4BDC-8036-F09B70095066")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyJobHttpOptions
    {
        void SetClientCertificateByID(int StoreLocation, [MarshalAs(UnmanagedType.LPWStr)] string StoreName, IntPtr pCertHashBlob);

        void SetClientCertificateByName(int StoreLocation, [MarshalAs(UnmanagedType.LPWStr)] string StoreName, [MarshalAs(UnmanagedType.LPWStr)] string SubjectName);

        void RemoveClientCertificate();

        /// <summary>
        /// ppCertHashBlob comes back as a raw pointer, so the marshaller neither copies nor frees
        /// the hash.
        /// </summary>
        void GetClientCertificate(out int pStoreLocation, [MarshalAs(UnmanagedType.LPWStr)] out string pStoreName, out IntPtr ppCertHashBlob, [MarshalAs(UnmanagedType.LPWStr)] out string pSubjectName);

        /// <summary>
        /// BitsJob reaches this interface by casting its job each time CustomHeaders is read or
        /// set, so on a BITS without the interface that cast throws InvalidCastException.
        /// </summary>
        void SetCustomHeaders([MarshalAs(UnmanagedType.LPWStr)] string RequestHeaders);

        void GetCustomHeaders([MarshalAs(UnmanagedType.LPWStr)] out string pRequestHeaders);

        void SetSecurityFlags(uint Flags);

        void GetSecurityFlags(out uint pFlags);
    }

    [ComImport]
    [Guid("1AF4F612-3B71-466F-8F58-7B6F73AC57AD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumBackgroundCopyJobs
    {
        /// <summary>
        /// PreserveSig keeps the HRESULT as the return value: 0 (S_OK) when celt items were fetched
        /// and 1 (S_FALSE) when fewer were. The wrappers ask for one job at a time and stop at the
        /// first nonzero result or when pceltFetched is not 1.
        /// </summary>
        [PreserveSig]
        int Next(uint celt, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob rgelt, out uint pceltFetched);

        void Skip(uint celt);

        void Reset();

        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyJobs ppenum);

        void GetCount(out uint puCount);
    }

    [ComImport]
    [Guid("CA51E165-C365-424C-8D41-24AAA4FF3C40")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumBackgroundCopyFiles
    {
        /// <summary>
        /// Here rgelt is a single out value rather than an array, which matches the wrappers' calls
        /// because they always pass celt = 1; the loop ends the same way as for jobs.
        /// </summary>
        [PreserveSig]
        int Next(uint celt, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyFile rgelt, out uint pceltFetched);

        void Skip(uint celt);

        void Reset();

        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyFiles ppenum);

        void GetCount(out uint puCount);
    }

    [ComImport]
    [Guid("01B7BD23-FB88-4A77-8490-5891D3E4653A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyFile
    {
        void GetRemoteName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void GetLocalName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);

        void GetProgress(out BG_FILE_PROGRESS pVal);
    }

    [ComImport]
    [Guid("19C613A0-FCB8-4F28-81AE-897C3D078F81")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyError
    {
        /// <summary>
        /// pCode is the HRESULT of the failure, and pContext says where it arose, in the same
        /// numbering as the public ErrorContext enum.
        /// </summary>
        void GetError(out BG_ERROR_CONTEXT pContext, out int pCode);

        void GetFile([MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyFile pVal);

        void GetErrorDescription(uint LanguageId, [MarshalAs(UnmanagedType.LPWStr)] out string pErrorDescription);

        void GetErrorContextDescription(uint LanguageId, [MarshalAs(UnmanagedType.LPWStr)] out string pContextDescription);

        void GetProtocol([MarshalAs(UnmanagedType.LPWStr)] out string pProtocol);
    }

    /// <summary>
    /// Implemented by the manager; BITS calls it when a job it was set on changes.
    /// </summary>
    [ComImport]
    [Guid("97EA99C7-0186-4AD4-8DF9-C5B4E0ED6B22")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBackgroundCopyCallback
    {
        /// <summary>
        /// BITS calls these methods on the object given to SetNotifyInterface. An exception thrown
        /// by the managed implementation reaches BITS as a failing HRESULT rather than in this
        /// process's callers.
        /// </summary>
        void JobTransferred([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob);

        void JobError([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob, [MarshalAs(UnmanagedType.Interface)] IBackgroundCopyError pError);

        /// <summary>
        /// dwReserved carries nothing the wrapper reads.
        /// </summary>
        void JobModification([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob, uint dwReserved);
    }

    /// <summary>
    /// Sequential layout with two LPWStr fields makes each element a pair of string pointers, as in
    /// the native struct; the marshaller converts the strings for the duration of the call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct BG_FILE_INFO
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string RemoteName;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string LocalName;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct BG_FILE_PROGRESS
    {
        public ulong BytesTotal;
        public ulong BytesTransferred;
        /// <summary>
        /// Completed is a 4-byte BOOL, so it is declared int, and any nonzero value means the file
        /// is done.
        /// </summary>
        public int Completed;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct BG_JOB_PROGRESS
    {
        /// <summary>
        /// JobProgress reads ulong.MaxValue here as an unknown size and reports 0 instead.
        /// </summary>
        public ulong BytesTotal;
        public ulong BytesTransferred;
        public uint FilesTotal;
        public uint FilesTransferred;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct BG_JOB_TIMES
    {
        /// <summary>
        /// Each FILETIME is a 64-bit count of 100-nanosecond ticks split into two 32-bit halves;
        /// Utils.FileTime2DateTime joins the halves into a local DateTime.
        /// </summary>
        public FILETIME CreationTime;
        public FILETIME ModificationTime;
        public FILETIME TransferCompletionTime;
    }

    /// <summary>
    /// BitsJob.AddCredentials fills UserName and Password through credentials.Credentials.Basic
    /// before it passes the whole struct to SetCredentials.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct BG_BASIC_CREDENTIALS
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string UserName;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string Password;
    }

    /// <summary>
    /// The public ErrorContext enum repeats these numbers, so a value is cast directly; renumbering
    /// either side would mislabel contexts.
    /// </summary>
    internal enum BG_ERROR_CONTEXT
    {
        BG_ERROR_CONTEXT_NONE = 0,
        BG_ERROR_CONTEXT_UNKNOWN = 1,
        BG_ERROR_CONTEXT_GENERAL_QUEUE_MANAGER = 2,
        BG_ERROR_CONTEXT_QUEUE_MANAGER_NOTIFICATION = 3,
        BG_ERROR_CONTEXT_LOCAL_FILE = 4,
        BG_ERROR_CONTEXT_REMOTE_FILE = 5,
        BG_ERROR_CONTEXT_GENERAL_TRANSPORT = 6,
        BG_ERROR_CONTEXT_REMOTE_APPLICATION = 7
    }

    /// <summary>
    /// BitsJob.Priority casts to and from JobPriority by number, so ForeGround must stay 0 and Low
    /// 3.
    /// </summary>
    internal enum BG_JOB_PRIORITY
    {
        BG_JOB_PRIORITY_FOREGROUND = 0,
        BG_JOB_PRIORITY_HIGH = 1,
        BG_JOB_PRIORITY_NORMAL = 2,
        BG_JOB_PRIORITY_LOW = 3
    }

    /// <summary>
    /// BitsJob.State casts the value straight to JobState with the same numbers, so for example 6
    /// becomes Transferred and 8 Canceled.
    /// </summary>
    internal enum BG_JOB_STATE
    {
        BG_JOB_STATE_QUEUED = 0,
        BG_JOB_STATE_CONNECTING = 1,
        BG_JOB_STATE_TRANSFERRING = 2,
        BG_JOB_STATE_SUSPENDED = 3,
        BG_JOB_STATE_ERROR = 4,
        BG_JOB_STATE_TRANSIENT_ERROR = 5,
        BG_JOB_STATE_TRANSFERRED = 6,
        BG_JOB_STATE_ACKNOWLEDGED = 7,
        BG_JOB_STATE_CANCELLED = 8
    }

    /// <summary>
    /// BitsManager.CreateJob casts JobType to this type, so Download must keep the value 0.
    /// </summary>
    internal enum BG_JOB_TYPE
    {
        BG_JOB_TYPE_DOWNLOAD = 0,
        BG_JOB_TYPE_UPLOAD = 1,
        BG_JOB_TYPE_UPLOAD_REPLY = 2
    }

    /// <summary>
    /// Of these values the wrapper passes only OVERRIDE, from BitsJob.SetProxySettings.
    /// </summary>
    internal enum BG_JOB_PROXY_USAGE
    {
        BG_JOB_PROXY_USAGE_PRECONFIG = 0,
        BG_JOB_PROXY_USAGE_NO_PROXY = 1,
        BG_JOB_PROXY_USAGE_OVERRIDE = 2,
        BG_JOB_PROXY_USAGE_AUTODETECT = 3
    }
}
