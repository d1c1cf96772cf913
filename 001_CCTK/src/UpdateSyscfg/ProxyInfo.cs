using System;

namespace CCTK.UpdateSyscfg
{
    /// <summary>
    /// A proxy to download through: its address and, when it asks for one, the credential.
    /// </summary>
    public class ProxyInfo
    {
        public Uri Address { get; set; }

        /// <summary>
        /// Null when the proxy needs no authentication.
        /// </summary>
        public ProxyCredential Credential { get; set; }
    }

    /// <summary>
    /// The user name, password and domain a proxy is answered with.
    /// </summary>
    public class ProxyCredential
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }
    }
}
