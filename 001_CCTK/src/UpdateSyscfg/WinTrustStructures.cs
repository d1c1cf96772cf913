/*
 * Declares sequential-layout copies of the native WinTrust and CryptoAPI structures, with every
 * pointer as IntPtr and every DWORD or BOOL as int, so each field lands at its native offset.
 * WINTRUST_DATA is the input: pFile points to a WINTRUST_FILE_INFO and pSignatureSettings to a
 * WINTRUST_SIGNATURE_SETTINGS. CRYPT_PROVIDER_DATA is the output: pasSigners leads to
 * CRYPT_PROVIDER_SGNR entries, whose pasCertChain leads to CRYPT_PROVIDER_CERT entries and whose
 * psSigner leads to a CMSG_SIGNER_INFO. Changing a field's order or width shifts every later
 * field.
 */
using System;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace CCTK.UpdateSyscfg
{
    // The WinTrust and CryptoAPI structures (wintrust.h, wincrypt.h) that Authenticode passes to
    // WinVerifyTrust and reads back from its provider data, in native layout.

    [StructLayout(LayoutKind.Sequential)]
    internal struct WINTRUST_FILE_INFO
    {
        /// <summary>
        /// cbStruct must hold the structure's own size in bytes, because the native side reads it
        /// to learn which fields are present.
        /// </summary>
        public int cbStruct;
        /// <summary>
        /// Points to a null-terminated UTF-16 path, and that memory must stay allocated until the
        /// call returns.
        /// </summary>
        public IntPtr pcwszFilePath;
        public IntPtr hFile;
        public IntPtr pgKnownSubject;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct WINTRUST_SIGNATURE_SETTINGS
    {
        public int cbStruct;
        /// <summary>
        /// dwIndex picks the signature to verify, and dwVerifiedSigIndex returns the one that was
        /// checked.
        /// </summary>
        public int dwIndex;
        public int dwFlags;
        /// <summary>
        /// Filled by the native side with the number of secondary signatures when the flags ask for
        /// them.
        /// </summary>
        public int cSecondarySigs;
        public int dwVerifiedSigIndex;
        public IntPtr pCryptoPolicy;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct WINTRUST_DATA
    {
        public int cbStruct;
        public IntPtr pPolicyCallbackData;
        public IntPtr pSIPClientData;
        public int dwUIChoice;
        public int fdwRevocationChecks;
        /// <summary>
        /// Selects what pFile points to; for a file check it is a WINTRUST_FILE_INFO.
        /// </summary>
        public int dwUnionChoice;
        public IntPtr pFile;
        /// <summary>
        /// A verify call that keeps state in hWVTStateData must be followed by a close call with
        /// that same handle, or the state is never freed.
        /// </summary>
        public int dwStateAction;
        public IntPtr hWVTStateData;
        public IntPtr pwszURLReference;
        public int dwProvFlags;
        public int dwUIContext;
        public IntPtr pSignatureSettings;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct CRYPT_PROVIDER_DATA
    {
        public int cbStruct;
        public IntPtr pWintrustData;
        public int fOpenedFile;
        public IntPtr hWndParent;
        public IntPtr pgActionID;
        public IntPtr hProv;
        public int dwError;
        public int dwRegSecuritySettings;
        public int dwRegPolicySettings;
        public IntPtr psPfns;
        public int cdwTrustStepErrors;
        public IntPtr padwTrustStepErrors;
        public int chStores;
        public IntPtr pahStores;
        public int dwEncoding;
        public IntPtr hMsg;
        /// <summary>
        /// csSigners is the number of CRYPT_PROVIDER_SGNR entries at pasSigners.
        /// </summary>
        public int csSigners;
        public IntPtr pasSigners;
        public int csProvPrivData;
        public IntPtr pasProvPrivData;
        public int dwSubjectChoice;
        public IntPtr pPDSip;
        public IntPtr pszUsageOID;
        public int fRecallWithState;
        public FILETIME sftSystemTime;
        public IntPtr pszCTLSignerUsageOID;
        public int dwProvFlags;
        public int dwFinalError;
        public IntPtr pRequestUsage;
        public int dwTrustPubSettings;
        public int dwUIStateFlags;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct CRYPT_PROVIDER_SGNR
    {
        public int cbStruct;
        public FILETIME sftVerifyAsOf;
        /// <summary>
        /// Certificates run from the signer's own at index 0 up the chain, csCertChain entries
        /// long.
        /// </summary>
        public int csCertChain;
        public IntPtr pasCertChain;
        public int dwSignerType;
        public IntPtr psSigner;
        public int dwError;
        public int csCounterSigners;
        public IntPtr pasCounterSigners;
        public IntPtr pChainContext;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct CRYPT_PROVIDER_CERT
    {
        public int cbStruct;
        public IntPtr pCert;
        public int fCommercial;
        public int fTrustedRoot;
        public int fSelfSigned;
        public int fTestCert;
        public int dwRevokedReason;
        public int dwConfidence;
        public int dwError;
        public IntPtr pTrustListContext;
        public int fTrustListSignerCert;
        public IntPtr pCtlContext;
        public int dwCtlError;
        public int fIsCyclic;
        public IntPtr pChainElement;
    }

    /// <summary>
    /// CRYPT_INTEGER_BLOB, CERT_NAME_BLOB, CRYPT_DATA_BLOB and CRYPT_OBJID_BLOB.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CRYPTOAPI_BLOB
    {
        /// <summary>
        /// Byte count of pbData; zero means an empty blob.
        /// </summary>
        public int cbData;
        public IntPtr pbData;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct CRYPT_ALGORITHM_IDENTIFIER
    {
        /// <summary>
        /// Points to an ANSI dotted-number OID string.
        /// </summary>
        public IntPtr pszObjId;
        public CRYPTOAPI_BLOB Parameters;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct CRYPT_ATTRIBUTES
    {
        public int cAttr;
        public IntPtr rgAttr;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct CMSG_SIGNER_INFO
    {
        public int dwVersion;
        public CRYPTOAPI_BLOB Issuer;
        public CRYPTOAPI_BLOB SerialNumber;
        public CRYPT_ALGORITHM_IDENTIFIER HashAlgorithm;
        public CRYPT_ALGORITHM_IDENTIFIER HashEncryptionAlgorithm;
        public CRYPTOAPI_BLOB EncryptedHash;
        /// <summary>
        /// AuthAttrs are the signed attributes, and UnauthAttrs the unsigned ones, such as
        /// countersignatures.
        /// </summary>
        public CRYPT_ATTRIBUTES AuthAttrs;
        public CRYPT_ATTRIBUTES UnauthAttrs;
    }
}
