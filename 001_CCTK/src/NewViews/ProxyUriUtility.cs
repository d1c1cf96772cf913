using System;

namespace CCTK.NewViews
{
    /// <summary>
    /// Builds the address of a custom proxy from the server and port the user entered.
    /// </summary>
    public static class ProxyUriUtility
    {
        public enum ReturnCodes
        {
            SUCCESS,
            BAD_URI,
            INVALID_SCHEME,
            PORT_CONFLICT,
            PORT_NOT_IN_RANGE
        }

        private const int MinPort = 1;
        private const int MaxPort = 65535;

        /// <summary>
        /// Makes "scheme://host:port" from a server given as a host name or IP address, with an
        /// optional scheme and port ("proxy", "10.0.0.1:8080", "http://proxy:3128"), and an
        /// optional separate port. A server without a scheme takes the protocol given, else http;
        /// only http and https are accepted. A port in the server and a separate port must agree.
        /// Without any port the scheme's default is used.
        /// </summary>
        /// <param name="server">Host name or IP address, with an optional scheme and port.</param>
        /// <param name="port">Port, or null to take it from the server or the scheme.</param>
        /// <param name="protocol">Scheme for a server without one, or null for http.</param>
        /// <param name="proxyUri">The proxy address, or null unless SUCCESS is returned.</param>
        public static ReturnCodes MakeProxyUri(string server, int? port, string protocol, out Uri proxyUri)
        {
            proxyUri = null;
            if (string.IsNullOrWhiteSpace(server))
            {
                return ReturnCodes.BAD_URI;
            }

            string address = server.Trim();
            int schemeEnd = address.IndexOf("://", StringComparison.Ordinal);
            if (schemeEnd < 0)
            {
                address = (protocol ?? Uri.UriSchemeHttp) + "://" + address;
                schemeEnd = address.IndexOf("://", StringComparison.Ordinal);
            }

            Uri parsed;
            if (!Uri.TryCreate(address, UriKind.Absolute, out parsed))
            {
                return ReturnCodes.BAD_URI;
            }

            if (parsed.Scheme != Uri.UriSchemeHttp && parsed.Scheme != Uri.UriSchemeHttps)
            {
                return ReturnCodes.INVALID_SCHEME;
            }

            // A proxy is a host and a port only: user information, a path or a query make the
            // server badly formatted.
            if (Uri.CheckHostName(parsed.DnsSafeHost) == UriHostNameType.Unknown || parsed.UserInfo.Length > 0 ||
                parsed.AbsolutePath != "/" || parsed.Query.Length > 0 || parsed.Fragment.Length > 0)
            {
                return ReturnCodes.BAD_URI;
            }

            if (port.HasValue)
            {
                if (port.Value < MinPort || port.Value > MaxPort)
                {
                    return ReturnCodes.PORT_NOT_IN_RANGE;
                }

                // The server names a port when its host part ends with ":digits" (after the
                // closing bracket of an IPv6 address).
                string authority = address.Substring(schemeEnd + 3).Split('/')[0];
                bool serverHasPort = authority.LastIndexOf(':') > authority.LastIndexOf(']');
                if (serverHasPort && parsed.Port != port.Value)
                {
                    return ReturnCodes.PORT_CONFLICT;
                }
            }

            proxyUri = new Uri(parsed.Scheme + "://" + parsed.Host + ":" + (port ?? parsed.Port));
            return ReturnCodes.SUCCESS;
        }
    }
}
