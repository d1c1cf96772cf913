/*
 * Tests ProxyUriUtility.MakeProxyUri, which builds a proxy Uri from a server string and an
 * optional port. It returns a code naming what is wrong and leaves the Uri null on failure.
 */
using System;
using CCTK.NewViews;
using Xunit;

namespace CCTK.Tests
{
    /// <summary>
    /// The custom proxy check the Settings window's OK and the catalog download rest on.
    /// </summary>
    public class ProxyUriUtilityTests
    {
        [Fact]
        public void MakeProxyUri_TakesThePortFromTheServerTheArgumentOrTheScheme()
        {
            Uri proxy;
            // Surrounding spaces are trimmed and a server with no scheme becomes http.
            Assert.Equal(ProxyUriUtility.ReturnCodes.SUCCESS, ProxyUriUtility.MakeProxyUri(" proxy.example:3128 ", null, null, out proxy));
            Assert.Equal(new Uri("http://proxy.example:3128"), proxy);

            // The same port in the server and the argument is no conflict.
            Assert.Equal(ProxyUriUtility.ReturnCodes.SUCCESS, ProxyUriUtility.MakeProxyUri("https://proxy.example:8443/", 8443, null, out proxy));
            Assert.Equal(new Uri("https://proxy.example:8443"), proxy);

            Assert.Equal(ProxyUriUtility.ReturnCodes.SUCCESS, ProxyUriUtility.MakeProxyUri("proxy.example", null, null, out proxy));
            // With no port given anywhere, the http default of 80 is used.
            Assert.Equal(80, proxy.Port);
        }

        [Fact]
        public void MakeProxyUri_NamesWhatIsWrong()
        {
            Uri proxy;
            Assert.Equal(ProxyUriUtility.ReturnCodes.BAD_URI, ProxyUriUtility.MakeProxyUri("proxy example", null, null, out proxy));
            Assert.Null(proxy);
            // A path after the host makes the address BAD_URI.
            Assert.Equal(ProxyUriUtility.ReturnCodes.BAD_URI, ProxyUriUtility.MakeProxyUri("proxy.example/path", null, null, out proxy));
            Assert.Equal(ProxyUriUtility.ReturnCodes.INVALID_SCHEME, ProxyUriUtility.MakeProxyUri("ftp://proxy.example", null, null, out proxy));
            // Ports 3128 in the server and 8080 as the argument disagree.
            Assert.Equal(ProxyUriUtility.ReturnCodes.PORT_CONFLICT, ProxyUriUtility.MakeProxyUri("proxy.example:3128", 8080, null, out proxy));
            // 70000 is above 65535, the highest port number.
            Assert.Equal(ProxyUriUtility.ReturnCodes.PORT_NOT_IN_RANGE, ProxyUriUtility.MakeProxyUri("proxy.example", 70000, null, out proxy));
        }
    }
}
