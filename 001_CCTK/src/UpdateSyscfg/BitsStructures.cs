/*
 * Interop definitions for BITS authentication: each internal BG_ enum matches its public enum
 * value for value (targets 1–2, schemes 1–5), so a cast converts between them.
 */
using System.Runtime.InteropServices;

namespace CCTK.UpdateSyscfg;

#pragma warning disable

internal enum BG_AUTH_TARGET
{
    BG_AUTH_TARGET_SERVER = 1,
    BG_AUTH_TARGET_PROXY
}

public enum AuthenticationTarget
{
    Server = 1,
    Proxy
};

internal enum BG_AUTH_SCHEME
{
    BG_AUTH_SCHEME_BASIC = 1,
    BG_AUTH_SCHEME_DIGEST,
    BG_AUTH_SCHEME_NTLM,
    BG_AUTH_SCHEME_NEGOTIATE,
    BG_AUTH_SCHEME_PASSPORT
}

public enum AuthenticationScheme
{
    Basic = 1,
    Digest,
    Ntlm,
    Negotiate,
    Passport
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct BG_AUTH_CREDENTIALS_UNION
{
    public BG_BASIC_CREDENTIALS Basic;
}

/// <summary>
/// Sixteen bytes: two 4-byte enum fields followed by the 8-byte credentials union.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct BG_AUTH_CREDENTIALS
{
    public BG_AUTH_TARGET Target;
    public BG_AUTH_SCHEME Scheme;
    public BG_AUTH_CREDENTIALS_UNION Credentials;
}

#pragma warning restore
