/*
 * Reads the Authenticode signatures of a local file through WinVerifyTrust and returns one
 * SigningInfo per signer, holding its certificate, timestamp and hash algorithm name.
 * GetSigningInfo first calls WinVerifyTrust with WSS_GET_SECONDARY_SIG_COUNT to learn how many
 * signatures exist. For each signature index it then makes a verify call that keeps state open,
 * reads the signer data through the WTHelper functions, and always makes a close call.
 * HGlobalStructure and HGlobalString copy managed structures and strings into AllocHGlobal memory
 * that the native calls read and write. Update and AsStructure move values between the managed
 * copy and that memory.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.X509.Store;

namespace CCTK.UpdateSyscfg
{
    /// <summary> Connects a path to a certificate file and adds extension methods. </summary>
    internal sealed class Authenticode
    {
        #region Public - Structures

        /// <summary>
        /// These values are passed straight to native WinTrust calls, so each must keep its native
        /// value.
        /// </summary>
        public static IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        public const int WSS_GET_SECONDARY_SIG_COUNT = 0x00000002;
        public const int WSS_VERIFY_SPECIFIC = 0x00000001;
        public const int WTD_UI_NONE = 2;
        public const int SGNR_TYPE_TIMESTAMP = 0x00000010;
        public const int WTD_CHOICE_FILE = 1;
        public const int WTD_REVOKE_NONE = 0x00000000;
        public const int WTD_REVOKE_WHOLECHAIN = 0x00000001;
        public const int WTD_STATEACTION_IGNORE = 0;
        public const int WTD_STATEACTION_VERIFY = 1;
        public const int WTD_STATEACTION_CLOSE = 2;
        public const int WTD_REVOCATION_CHECK_NONE = 0x00000010;
        public const int WTD_REVOCATION_CHECK_CHAIN = 0x00000040;
        public const int WTD_SAFER_FLAG = 0x00000100;
        public const int WTD_CACHE_ONLY_URL_RETRIEVAL = 0x00001000;
        public const int WTD_UICONTEXT_EXECUTE = 0;
        /// <summary>
        /// The action ID is parsed into a Guid and its bytes are copied to unmanaged memory,
        /// because WinVerifyTrust takes a pointer to the GUID.
        /// </summary>
        public const string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";
        [DllImport("wintrust.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int WinVerifyTrust(IntPtr hWnd, IntPtr pgActionID, IntPtr pWVTData);

        [DllImport("wintrust.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr WTHelperProvDataFromStateData(IntPtr hStateData);

        [DllImport("wintrust.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr WTHelperGetProvSignerFromChain(IntPtr pProvData, int idxSigner, bool fCounterSigner, int idxCounterSigner);

        [DllImport("wintrust.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr WTHelperGetProvCertFromChain(IntPtr pSgnr, int idxCert);

        #endregion Public - Structures
        #region Private - Member Data

        /// <summary>
        /// Checked only in the constructor; the file can still vanish or change before
        /// GetSigningInfo runs.
        /// </summary>
        private readonly string _PathName;

        #endregion Private - Member Data
        #region Construction

        /// <summary> Create a new instance of this class using the provided path. </summary>
        /// <param name="strPathName"> File path to an existing file on the local file system. </param>
        public Authenticode(string strPathName)
        {
            // A null or missing path fails at construction, so later native calls always get an
            // existing path.
            if (strPathName == null) throw new ArgumentNullException(nameof(strPathName));
            if (!File.Exists(strPathName)) throw new ArgumentException($"File '{strPathName}' does not exist");
            _PathName = strPathName;
        }

        #endregion Construction
        /// <summary>
        /// Returns every signer of every embedded signature. It throws ExternalException when the
        /// first trust check returns a nonzero code, so a file that is unsigned or fails
        /// verification yields no list at all.
        /// </summary>
        public List<SigningInfo> GetSigningInfo()
        {
            List<SigningInfo> result = new List<SigningInfo>();
            // The UTF-16 path must stay allocated through every WinVerifyTrust call, because the
            // file info structure holds only its pointer; the using block outlives all those
            // calls.
            using (HGlobalString strFilePath = new HGlobalString(_PathName))
            {
                // The lambda names the size field, which HGlobalStructure fills with the marshaled
                // size before copying the value out.
                HGlobalStructure<WINTRUST_FILE_INFO> sInfo = new HGlobalStructure<WINTRUST_FILE_INFO>(value => value.cbStruct, new WINTRUST_FILE_INFO
                {
                    pcwszFilePath = strFilePath, 
                    hFile = IntPtr.Zero, 
                    pgKnownSubject = IntPtr.Zero
                });

                try
                {
                    WINTRUST_SIGNATURE_SETTINGS settings = new WINTRUST_SIGNATURE_SETTINGS
                    {
                        dwIndex = 0,
                        dwFlags = WSS_GET_SECONDARY_SIG_COUNT,
                        cSecondarySigs = 0,
                        dwVerifiedSigIndex = 0,
                        pCryptoPolicy = IntPtr.Zero
                    };

                    UnmanagedBuffer settingsBuffer;
                    if (Environment.OSVersion.Version > new Version(6, 2, 0, 0))
                    {
                        settingsBuffer = new HGlobalStructure<WINTRUST_SIGNATURE_SETTINGS>(value => value.cbStruct, ref settings);
                    }
                    else
                    {
                        // Allocate returns IntPtr.Zero for size 0, so this buffer stands for a
                        // null settings pointer, and the IntPtr.Zero checks below skip all
                        // settings handling.
                        settingsBuffer = new HGlobalBuffer(0);
                    }

                    using (settingsBuffer)
                    {
                        // Revocation covers the whole chain, but the cache-only flag limits it to
                        // data already on the machine.
                        WINTRUST_DATA psWVTData = new WINTRUST_DATA
                        {
                            pPolicyCallbackData = IntPtr.Zero,
                            pSIPClientData = IntPtr.Zero,
                            dwUIChoice = WTD_UI_NONE, // Do not display any UI interfaces.
                            fdwRevocationChecks = WTD_REVOKE_WHOLECHAIN,
                            dwUnionChoice = WTD_CHOICE_FILE,
                            pFile = sInfo,
                            dwStateAction = WTD_STATEACTION_IGNORE,
                            hWVTStateData = IntPtr.Zero,
                            pwszURLReference = IntPtr.Zero,
                            dwProvFlags = WTD_CACHE_ONLY_URL_RETRIEVAL, // Do not perform test through the network.
                            dwUIContext = WTD_UICONTEXT_EXECUTE, // Display only the execution UI.
                            pSignatureSettings = settingsBuffer
                        };

                        // The ref constructor also writes cbStruct back into psWVTData, so later
                        // Update calls carry the correct size.
                        using (HGlobalStructure<WINTRUST_DATA> lpWinTrust = new HGlobalStructure<WINTRUST_DATA>(value => value.cbStruct, ref psWVTData))
                        {
                            using (HGlobalBuffer gActionId = new HGlobalBuffer(new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2).ToByteArray()))
                            {
                                // This first call uses WTD_STATEACTION_IGNORE, so no state is left
                                // to close; with settings it also fills cSecondarySigs.
                                int ret = WinVerifyTrust(INVALID_HANDLE_VALUE, gActionId, lpWinTrust);
                                if (ret != 0) throw new ExternalException("WinVerifyTrust failed", ret);

                                if (settingsBuffer != IntPtr.Zero)
                                {
                                    // The native call wrote the secondary signature count into
                                    // unmanaged memory, so the managed copy is refreshed from it.
                                    settings = ((HGlobalStructure<WINTRUST_SIGNATURE_SETTINGS>)settingsBuffer).AsStructure();
                                }

                                // The primary signature is not counted in cSecondarySigs. For
                                // example, a file with one primary and two nested signatures gives
                                // 2 + 1 = 3, which reads indexes 0, 1 and 2; without settings the
                                // count stays 0 and only index 0 is read.
                                int dwIndexCount = settings.cSecondarySigs + 1;
                                for (int dwIndex = 0; dwIndex < dwIndexCount; dwIndex++)
                                {
                                    if (settingsBuffer != IntPtr.Zero)
                                    {
                                        // WSS_VERIFY_SPECIFIC makes the next call verify only the
                                        // signature at dwIndex; the new value must be written to
                                        // unmanaged memory before that call.
                                        settings.dwIndex = dwIndex;
                                        settings.dwFlags = WSS_VERIFY_SPECIFIC;
                                        ((HGlobalStructure<WINTRUST_SIGNATURE_SETTINGS>)settingsBuffer).Update(ref settings);
                                    }

                                    // Verify mode keeps the state data open so provider data can
                                    // be read afterward; the handle is cleared so each pass starts
                                    // without the previous, already closed, handle.
                                    psWVTData.dwStateAction = WTD_STATEACTION_VERIFY;
                                    psWVTData.hWVTStateData = IntPtr.Zero;
                                    lpWinTrust.Update(ref psWVTData);

                                    ret = WinVerifyTrust(INVALID_HANDLE_VALUE, gActionId, lpWinTrust);
                                    try
                                    {
                                        // Throwing inside the try still runs the finally block, so
                                        // the close call is made for a failed index as well.
                                        if (ret != 0) throw new ExternalException($"WinVerifyTrust for signature index {dwIndex}", ret);

                                        // The re-read picks up the state handle that
                                        // WinVerifyTrust stored in unmanaged memory; the helper
                                        // calls and the close step both need it.
                                        psWVTData = lpWinTrust.AsStructure();
                                        IntPtr ptrProvData = WTHelperProvDataFromStateData(psWVTData.hWVTStateData);
                                        CRYPT_PROVIDER_DATA psProvData = (CRYPT_PROVIDER_DATA)Marshal.PtrToStructure(ptrProvData, typeof(CRYPT_PROVIDER_DATA));

                                        // One signature can report several signers, so a single
                                        // index may add more than one entry to the result.
                                        for (int i = 0; i < psProvData.csSigners; i++)
                                        {
                                            // Passing false and 0 selects the signer itself rather
                                            // than a counter-signer.
                                            IntPtr ptrSigner = WTHelperGetProvSignerFromChain(ptrProvData, i, false, 0);
                                            CRYPT_PROVIDER_SGNR psProvSigner = (CRYPT_PROVIDER_SGNR)Marshal.PtrToStructure(ptrSigner, typeof(CRYPT_PROVIDER_SGNR));
                                            CMSG_SIGNER_INFO psSigner = (CMSG_SIGNER_INFO)Marshal.PtrToStructure(psProvSigner.psSigner, typeof(CMSG_SIGNER_INFO));

                                            string hashAlgorithm = null;
                                            // hashAlgorithm stays null when the signer has no
                                            // algorithm OID; FriendlyName can also be null for an
                                            // OID the system does not know.
                                            if (psSigner.HashAlgorithm.pszObjId != IntPtr.Zero)
                                            {
                                                string strOid = Marshal.PtrToStringAnsi(psSigner.HashAlgorithm.pszObjId);
                                                if (strOid != null)
                                                {
                                                    Oid oid = new Oid(strOid);
                                                    hashAlgorithm = oid.FriendlyName;
                                                }
                                            }

                                            DateTime timestamp;
                                            // The signer's verify-as-of time is used only when
                                            // both its high and low halves differ from the
                                            // provider's system time.
                                            if (psProvSigner.sftVerifyAsOf.dwHighDateTime != psProvData.sftSystemTime.dwHighDateTime && psProvSigner.sftVerifyAsOf.dwLowDateTime != psProvData.sftSystemTime.dwLowDateTime)
                                            {
                                                // The halves form a 64-bit FILETIME. Casting the low
                                                // half to uint keeps a value such as 0x80000000 in
                                                // the low 32 bits instead of sign-extending it over
                                                // the high half.
                                                timestamp = DateTime.FromFileTime(((long)psProvSigner.sftVerifyAsOf.dwHighDateTime << 32) | (uint)psProvSigner.sftVerifyAsOf.dwLowDateTime);
                                            }
                                            else
                                            {
                                                // The default DateTime (DateTime.MinValue) marks a
                                                // signer without a usable timestamp.
                                                timestamp = new DateTime();
                                            }

                                            // Certificate index 0 is the signer's own certificate
                                            // in its chain.
                                            IntPtr ptrProvCert = WTHelperGetProvCertFromChain(ptrSigner, 0);
                                            CRYPT_PROVIDER_CERT psProvCert = (CRYPT_PROVIDER_CERT)Marshal.PtrToStructure(ptrProvCert, typeof(CRYPT_PROVIDER_CERT));
                                            // A certificate structure with cbStruct 0 is skipped,
                                            // so that signer adds nothing to the result.
                                            if (psProvCert.cbStruct > 0)
                                            {
                                                X509Certificate2 certificate = new X509Certificate2(psProvCert.pCert);
                                                result.Add(new SigningInfo(certificate, timestamp, hashAlgorithm));
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        // The close action releases the state data opened by the
                                        // verify call; it has to be written to unmanaged memory
                                        // before the call.
                                        psWVTData.dwStateAction = WTD_STATEACTION_CLOSE;
                                        lpWinTrust.Update(ref psWVTData);

                                        // The return code of the close call is ignored, so it
                                        // cannot hide an exception already in flight.
                                        WinVerifyTrust(INVALID_HANDLE_VALUE, gActionId, lpWinTrust);
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Runs even when a call above throws, freeing the file info structure before
                    // the path string's using block ends.
                    sInfo?.Dispose();
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Holds the values read for one signer; Timestamp is DateTime.MinValue when no time was taken,
    /// and HashAlgorithm may be null.
    /// </summary>
    internal class SigningInfo
    {
        public X509Certificate2 Certificate { get; }

        public DateTime Timestamp { get;}

        public string HashAlgorithm { get; }

        public SigningInfo(X509Certificate2 certificate, DateTime timestamp, string hashAlgorithm)
        {
            Certificate = certificate;
            Timestamp = timestamp;
            HashAlgorithm = hashAlgorithm;
        }
    }

    /// <summary> Represents a structure that can be automatically marshaled in an unmanaged memory allocation. </summary>
    /// <typeparam name="T"> A structure type used to marshal its memory allocation. </typeparam>
    /// <remarks> Unmanaged memory allocation are performed by <see cref="Marshal.AllocHGlobal(int)"/>. </remarks>
    public sealed class HGlobalStructure<T> : UnmanagedBuffer where T : struct
    {
        #region Private - Delegates

        /// <summary>
        /// Takes the structure by ref so the size field is set in the caller's value; a plain Func
        /// would set a field on a copy.
        /// </summary>
        private delegate void SetSizeDelegate(ref T sValue, int iSize);

        #endregion Private - Delegates
        #region Private - Static Member Data

        /// <summary>
        /// Computed once per closed type T; it serves as both the allocation size and the value
        /// written into the size field.
        /// </summary>
        private static readonly int _Size = Marshal.SizeOf(typeof(T));
        private static readonly object _SetSizeSync = new object();
        /// <summary>
        /// Built once per T from the first size expression seen; later calls that name a different
        /// field still set that first field.
        /// </summary>
        private static SetSizeDelegate _SetSize;

        #endregion Private - Static Member Data
        #region Construction

        /// <summary> Automatically marshal a structure with an unmanaged memory allocation. </summary>
        /// <param name="sizeMember"> Reference to a field used to set the size of the structure. </param>
        /// <param name="sValue"> Initial value of the structure. </param>
        public HGlobalStructure(System.Linq.Expressions.Expression<Func<T, int>> sizeMember, T sValue) : base(Allocate(_Size), _Size, true)
        {
            // The size field is set before the copy, so the native side reads the correct size;
            // fDeleteOld is false because the memory is new.
            UpdateSize(sizeMember, ref sValue);
            Marshal.StructureToPtr(sValue, Pointer, false);
        }

        /// <summary> Automatically marshal a structure with an unmanaged memory allocation. </summary>
        /// <param name="sizeMember"> Reference to a field used set the size of the structure. </param>
        /// <param name="sValue"> Initial value of the structure. </param>
        public HGlobalStructure(System.Linq.Expressions.Expression<Func<T, int>> sizeMember, ref T sValue) : base(Allocate(_Size), _Size, true)
        {
            // Because sValue is passed by ref, the caller's structure also gets its size field
            // set, so its later Update calls keep that size.
            UpdateSize(sizeMember, ref sValue);
            Marshal.StructureToPtr(sValue, Pointer, false);
        }

        /// <summary> Created a sentinel pointer representing a structure. </summary>
        public HGlobalStructure() : base(Allocate(_Size), _Size, true)
        {
        }

        /// <summary> Automatically marshal a structure with an unmanaged memory allocation. </summary>
        /// <param name="sValue"> Initial value of the structure. </param>
        public HGlobalStructure(ref T sValue) : base(Allocate(_Size), _Size, true)
        {
            // This overload does not set any size field; the caller must fill it when the native
            // side needs it.
            Marshal.StructureToPtr(sValue, Pointer, false);
        }

        /// <summary> Connect a pointer to a structure with its marshal methods. </summary>
        public HGlobalStructure(IntPtr sPointer, bool freeBuffer) : base(sPointer, _Size, freeBuffer)
        {
        }

        /// <summary> Copy constructor. </summary>
        /// <param name="unmanagedBuffer"> Buffer object to copy. </param>
        public HGlobalStructure(UnmanagedBuffer unmanagedBuffer) : base(unmanagedBuffer)
        {
        }

        #endregion Construction
        #region Public - Members

        /// <inheritdoc />
        /// <summary> Destroy the structure pointed to, then release its pointer. </summary>
        protected override void Dispose(bool disposing)
        {
            // DestroyStructure frees any memory the marshaler allocated for the fields of T. It
            // runs even for a wrapper built with freeBuffer false.
            if (Pointer != IntPtr.Zero)
            {
                Marshal.DestroyStructure(Pointer, typeof(T));
            }

            base.Dispose(disposing);
        }

        /// <summary> Update the native value of the structure in the unmanaged memory. </summary>
        /// <param name="sValue"> Updated value of the structure. </param>
        public void Update(ref T sValue)
        {
            // With a non-zero pointer, the marshaler frees the old contents' field allocations
            // before it writes the new value.
            Marshal.StructureToPtr(sValue, Pointer, Pointer != IntPtr.Zero);
        }

        /// <summary> Convert the unmanaged representation of the structure in managed object. </summary>
        public T AsStructure()
        {
            // Returns a copy; changes to it reach unmanaged memory only through Update.
            return (T)Marshal.PtrToStructure(Pointer, typeof(T));
        }

        #endregion Public - Members
        #region Protected Members

        /// <summary> Release the unmanaged memory allocation. </summary>
        /// <param name="objPointer"> Pointer to the unmanaged memory allocation. </param>
        protected override void Free(IntPtr objPointer)
        {
            Marshal.FreeHGlobal(objPointer);
        }

        #endregion Protected Members
        #region Private - Static Methods

        /// <summary> Reserve an unmanaged memory allocation. </summary>
        /// <param name="size"> Number of bytes to allocate in unmanaged memory. </param>
        private static IntPtr Allocate(int size)
        {
            // A non-positive size gives IntPtr.Zero instead of calling AllocHGlobal.
            if (size <= 0) return IntPtr.Zero;
            return Marshal.AllocHGlobal(size);
        }

        /// <summary> Update the size field in the sentinel structure. </summary>
        private static void UpdateSize(System.Linq.Expressions.Expression<Func<T, int>> sizeMember, ref T sValue)
        {
            // Double-checked locking builds the setter once per T, even when several threads ask
            // for it at the same time.
            if (_SetSize == null)
            {
                lock (_SetSizeSync)
                {
                    if (_SetSize == null)
                    {
                        // The expression body must be a direct field access, such as value =>
                        // value.cbStruct; a property or any other expression makes these casts
                        // throw.
                        System.Reflection.FieldInfo fieldInfo = (System.Reflection.FieldInfo)((System.Linq.Expressions.MemberExpression)sizeMember.Body).Member;

                        // A by-ref parameter makes the compiled assignment land in the caller's
                        // structure rather than in a copy.
                        System.Linq.Expressions.ParameterExpression sRef = System.Linq.Expressions.Expression.Parameter(typeof(T).MakeByRefType(), "Structure");
                        System.Linq.Expressions.ParameterExpression size = System.Linq.Expressions.Expression.Parameter(typeof(int), "Size");

                        _SetSize = System.Linq.Expressions.Expression.Lambda<SetSizeDelegate>(
                            System.Linq.Expressions.Expression.Assign(System.Linq.Expressions.Expression.Field(sRef, fieldInfo), size),
                            new[] { sRef, size }
                        ).Compile();
                    }
                }
            }

            // For example, if T marshals to 48 bytes, the chosen field is set to 48.
            _SetSize(ref sValue, _Size);
        }

        #endregion Private - Static Methods
    }

    /// <summary> Represents a managed pointer to a string. </summary>
    public sealed class HGlobalString : UnmanagedBuffer
    {
        #region Construction

        /// <summary>
        /// The size is two bytes per UTF-16 character plus a two-byte terminator; for example, an
        /// 8-character path gives 8 * 2 + 2 = 18 bytes.
        /// </summary>
        public HGlobalString(string strValue) : base(Allocate(strValue), strValue.Length * 2 + 2, true) { }
        /// <summary>
        /// The length is measured by reading the unmanaged string up to its null terminator.
        /// </summary>
        public HGlobalString(IntPtr pointer, bool freeBuffer) : base(pointer, Marshal.PtrToStringUni(pointer).Length * 2 + 2, freeBuffer) { }
        public HGlobalString(UnmanagedBuffer unmanagedBuffer) : base(unmanagedBuffer) { }

        #endregion Construction

        public string AsString()
        {
            // Reads up to the first null character, so any text after an embedded null is dropped.
            return Marshal.PtrToStringUni(Pointer);
        }

        protected override void Free(IntPtr objPointer)
        {
            Marshal.FreeHGlobal(objPointer);
        }

        private static IntPtr Allocate(string value)
        {
            return Marshal.StringToHGlobalUni(value);
        }
    }
}
