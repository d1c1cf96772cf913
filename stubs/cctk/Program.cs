// Stand-in for the vendor's command-line BIOS utility (cctk.exe), which cannot be had here. It
// answers the command forms README.md ("The BIOS utility's command forms") lists, from the fake
// BIOS in cctk.state.xml beside it. This file: the entry point, the system values (--<Name>) and
// the BIOS Connect profiles (<Profile> --Get).

using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CctkStandIn
{
    /// <summary>
    /// The stand-in utility: reads the fake BIOS state, runs the one form the arguments name and
    /// ends with the exit code the program reads.
    /// </summary>
    public static partial class Program
    {
        /// <summary>
        /// Anything that fails: an unknown form or name, a file that cannot be read.
        /// </summary>
        private const int FAILED = 1;

        private const int PROFILE_NOT_STORED = 42;
        private const int SETUP_PWD_WRONG = 58;
        private const int SETUP_PWD_MISSING = 65;
        private const int SYSTEM_PWD_MISSING = 66;
        private const int SYSTEM_PWD_WRONG = 67;

        /// <summary>
        /// The fake BIOS, beside the utility.
        /// </summary>
        private const string StateFileName = "cctk.state.xml";

        /// <summary>
        /// The BIOS Connect profiles, as the program names them.
        /// </summary>
        private static readonly string[] ProfileNames =
        {
            "ConnectionProfile", "CloudAppProfile", "FotaProfile", "HttpBootProfile", "CsosProfile"
        };

        /// <summary>
        /// Runs the form the arguments name. The runtime splits the command line by the Windows
        /// rules.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                XElement bios = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StateFileName));
                // A PC the utility cannot work on ends every form with that code.
                int fault = (int?)bios.Attribute("exitcode") ?? 0;
                if (fault != 0)
                {
                    return fault;
                }
                if (args.Length == 2 && args[0] == "-O")
                {
                    return WriteCapabilities(bios, args[1]);
                }
                if (args.Length == 2 && args[0] == "-M")
                {
                    return Unprotect(args[1], null);
                }
                if (args.Length == 3 && args[0] == "-X" && args[2].StartsWith("--passphrase="))
                {
                    return Unprotect(args[1], args[2].Substring("--passphrase=".Length));
                }
                if (args.Length >= 2 && args.Length <= 3 && args[1] == "--Get" && ProfileNames.Contains(args[0]))
                {
                    return GetProfile(bios, args[0], args.Skip(2).FirstOrDefault() ?? string.Empty);
                }
                if (args.Length == 1 && args[0].StartsWith("--"))
                {
                    return PrintSystemValue(bios, args[0].Substring(2));
                }
            }
            catch (Exception)
            {
            }
            return FAILED;
        }

        /// <summary>
        /// Prints "Name=Value" for a system value: model, service tag, BIOS version, whether a
        /// password is set, whether a BIOS Connect profile is stored.
        /// </summary>
        private static int PrintSystemValue(XElement bios, string name)
        {
            XElement system = bios.Element("system");
            XElement passwords = bios.Element("passwords");
            string value;
            if (name == "SysName" || name == "SvcTag" || name == "BiosVer")
            {
                value = (string)system.Attribute(name) ?? string.Empty;
            }
            else if (name == "SetupPwd" || name == "SysPwd")
            {
                value = string.IsNullOrEmpty((string)passwords.Attribute(name)) ? "NotSet" : "Set";
            }
            else if (ProfileNames.Contains(name))
            {
                value = StoredProfile(bios, name) != null ? "Set" : "NotSet";
            }
            else
            {
                return FAILED;
            }
            Console.WriteLine(name + "=" + value);
            return 0;
        }

        /// <summary>
        /// The profile's element in the state when the BIOS stores it, else null.
        /// </summary>
        private static XElement StoredProfile(XElement bios, string name)
        {
            XElement profile = bios.Elements("profiles").Elements(name).FirstOrDefault();
            return profile != null && (string)profile.Attribute("stored") == "true" ? profile : null;
        }

        /// <summary>
        /// "&lt;Profile&gt; --Get [--ValSysPwd=pw | --ValSetupPwd=pw]": checks the password the
        /// BIOS asks for, then prints the stored profile's XML.
        /// </summary>
        private static int GetProfile(XElement bios, string name, string passwordArg)
        {
            XElement passwords = bios.Element("passwords");
            string systemPwd = (string)passwords.Attribute("SysPwd") ?? string.Empty;
            string setupPwd = (string)passwords.Attribute("SetupPwd") ?? string.Empty;
            if (systemPwd.Length > 0)
            {
                if (!passwordArg.StartsWith("--ValSysPwd="))
                {
                    return SYSTEM_PWD_MISSING;
                }
                if (passwordArg.Substring("--ValSysPwd=".Length) != systemPwd)
                {
                    return SYSTEM_PWD_WRONG;
                }
            }
            else if (setupPwd.Length > 0)
            {
                if (!passwordArg.StartsWith("--ValSetupPwd="))
                {
                    return SETUP_PWD_MISSING;
                }
                if (passwordArg.Substring("--ValSetupPwd=".Length) != setupPwd)
                {
                    return SETUP_PWD_WRONG;
                }
            }

            XElement stored = StoredProfile(bios, name);
            if (stored == null)
            {
                return PROFILE_NOT_STORED;
            }
            Console.WriteLine(ProfileXml(name, stored).ToString());
            return 0;
        }

        /// <summary>
        /// The profile's XML, in the schema of README.md, from the fields the state holds for it
        /// (a field the state lacks is empty).
        /// </summary>
        private static XElement ProfileXml(string name, XElement f)
        {
            Func<string, string> field = attribute => (string)f.Attribute(attribute) ?? string.Empty;
            XElement integrity = new XElement("IntegrityInfo", new XElement("Algorithm", field("Algorithm")),
                new XElement("Digest", field("Digest")), new XElement("SignValue", field("SignValue")));
            switch (name)
            {
                case "ConnectionProfile":
                    return new XElement(name, new XAttribute("PreferredInterface", field("PreferredInterface")),
                        new XElement("Auto", field("Auto")),
                        new XElement("Wi-Fi", new XElement("ssid", new XAttribute("Hidden", field("SsidHidden"))),
                            new XElement("SsidName", field("SsidName")),
                            new XElement("AuthorizationInfo", new XElement("PreSharedKey", field("PreSharedKey")))),
                        integrity);
                case "HttpBootProfile":
                    return new XElement(name, UrlInfo(field, ""), integrity);
                case "CsosProfile":
                    return new XElement(name, new XAttribute("OauthEnabled", field("OauthEnabled")),
                        UrlInfo(field, ""), UrlResponseInfo(field, ""),
                        new XElement("OauthInfo", new XElement("clientId", field("ClientId")),
                            new XElement("clientSecret", field("ClientSecret")), new XElement("OauthGrant", field("OauthGrant")),
                            UrlInfo(field, "Oauth"), UrlResponseInfo(field, "Oauth")),
                        integrity);
                default:
                    // CloudAppProfile and FotaProfile share one body.
                    return new XElement(name, UrlInfo(field, ""), UrlResponseInfo(field, ""), integrity);
            }
        }

        /// <summary>
        /// UrlInfo from the fields prefix+UrlType, prefix+Url and prefix+UrlCert.
        /// </summary>
        private static XElement UrlInfo(Func<string, string> field, string prefix)
        {
            return new XElement("UrlInfo", new XAttribute("Type", field(prefix + "UrlType")),
                new XElement("Url", field(prefix + "Url")), new XElement("CertInfo", new XElement("cert", field(prefix + "UrlCert"))));
        }

        /// <summary>
        /// UrlResponseInfo from the fields prefix+ResponseType, prefix+Signed and prefix+ResponseCert.
        /// </summary>
        private static XElement UrlResponseInfo(Func<string, string> field, string prefix)
        {
            return new XElement("UrlResponseInfo", new XAttribute("Type", field(prefix + "ResponseType")),
                new XElement("Signed", new XAttribute("Value", field(prefix + "Signed")),
                    new XElement("CertInfo", new XElement("cert", field(prefix + "ResponseCert")))));
        }
    }
}
