namespace CCTK.DataClasses
{
    /// <summary>
    /// The BIOS Connect connection profile: how the BIOS reaches the network.
    /// </summary>
    public class ConnectProfile
    {
        public string preferredInterface { get; set; } = string.Empty;
        public string ssidNameVal { get; set; } = string.Empty;
        public string PreSharedKeyVal { get; set; } = string.Empty;
        public string AlgorithmVal { get; set; } = string.Empty;
        public string DigestVal { get; set; } = string.Empty;
        public string SignValueVal { get; set; } = string.Empty;
        public string AutoInterface { get; set; } = string.Empty;
        public string ssidHidden { get; set; } = string.Empty;
    }

    /// <summary>
    /// The BIOS Connect cloud application profile: the URL the BIOS fetches from and how the
    /// answer is checked.
    /// </summary>
    public class CloudAppBIOSProfile
    {
        public string urlType { get; set; } = string.Empty;
        public string urlVal { get; set; } = string.Empty;
        public string urlCert { get; set; } = string.Empty;
        public string urlFormat { get; set; } = string.Empty;
        public string responseUrl { get; set; } = string.Empty;
        public string signed { get; set; } = string.Empty;
        public string responseUrlCert { get; set; } = string.Empty;
        public string AlgorithmVal { get; set; } = string.Empty;
        public string DigestVal { get; set; } = string.Empty;
        public string SignValueVal { get; set; } = string.Empty;
    }

    /// <summary>
    /// The BIOS Connect firmware-over-the-air profile; the same fields as the cloud application
    /// profile.
    /// </summary>
    public class FOTABIOSProfile : CloudAppBIOSProfile
    {
    }

    /// <summary>
    /// The BIOS Connect HTTPS boot profile: the URL to boot from.
    /// </summary>
    public class HttpBootBIOSProfile
    {
        public string urlType { get; set; } = string.Empty;
        public string urlVal { get; set; } = string.Empty;
        public string urlCert { get; set; } = string.Empty;
        public string AlgorithmVal { get; set; } = string.Empty;
        public string DigestVal { get; set; } = string.Empty;
        public string SignValueVal { get; set; } = string.Empty;
    }

    /// <summary>
    /// The BIOS Connect CSOS profile: the cloud application fields plus the OAuth server the
    /// BIOS signs in to.
    /// </summary>
    public class CsosBIOSProfile : CloudAppBIOSProfile
    {
        public string oauthenabled { get; set; } = string.Empty;
        public string clientID { get; set; } = string.Empty;
        public string clientSecret { get; set; } = string.Empty;
        public string oauthgrant { get; set; } = string.Empty;
        public string oauthurlType { get; set; } = string.Empty;
        public string oauthurl { get; set; } = string.Empty;
        public string oauthcertificate { get; set; } = string.Empty;
        public string oauthurlFormat { get; set; } = string.Empty;
        public string oauthresponseURL { get; set; } = string.Empty;
        public string oauthSigned { get; set; } = string.Empty;
        public string oauthresponseCertificate { get; set; } = string.Empty;
    }
}
