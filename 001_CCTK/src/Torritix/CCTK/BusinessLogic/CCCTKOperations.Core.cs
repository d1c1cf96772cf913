using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using CCTK;
using CCTK.DataClasses;
using Torritix.CCTK.Util;

namespace Torritix.CCTK.BusinessLogic
{
    /// <summary>
    /// The state of the business layer: folders, the BIOS utility, what it reported about this PC,
    /// the caches of the option files, the values the popups keep per view mode, and the helpers
    /// of the INI export. The utility's command forms are written down in README.md.
    /// </summary>
    public partial class CCCTKOperations
    {
        #region Files, folders and the BIOS utility

        /// <summary>
        /// Writable folder of the program's working files (decrypted copies, the capability XML).
        /// </summary>
        public static string UserDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Torritix", "CCTK");

        /// <summary>
        /// Folder of the BIOS Connect profile XMLs and the ABI payload written by an export.
        /// </summary>
        public static string BIOSConnectPath = Path.Combine(UserDataPath, "BIOSConnect");

        /// <summary>
        /// Folder of the decrypted ABI key file.
        /// </summary>
        public static string ABIPath = Path.Combine(UserDataPath, "ABI");

        /// <summary>
        /// Path of the BIOS utility, cctk.exe beside the program; set by Initialize.
        /// </summary>
        public static string CctkExePath = string.Empty;

        /// <summary>
        /// This PC's current values and capabilities, written by the utility into UserDataPath.
        /// </summary>
        public const string capfilename = "HostCapabilities.xml";

        public const string resdictfilename = "resdictionary.xml";
        public const string resfoldername = "CCTK";
        public const string syscfgfilename = "syscfg.xml";

        /// <summary>
        /// Element of resdictionary.xml naming the PLDM alias of an option.
        /// </summary>
        public const string PLDMALIAS = "pldm_alias";

        /// <summary>
        /// BIOS Connect profile files; also the INI value of the profile settings.
        /// </summary>
        public const string connprofile = "ConnectionProfile.xml";
        public const string cloudprofile = "CloudAppProfile.xml";
        public const string fotaprofile = "FotaProfile.xml";
        public const string httpprofile = "HttpBootProfile.xml";
        public const string csosprofile = "CsosProfile.xml";
        public const string abipayloadfile = "ABI_Payload.xml";

        /// <summary>
        /// Previous value shown for a BIOS Connect profile read from this PC.
        /// </summary>
        private const string _connectProfile = connprofile;
        private const string _cloudProfile = cloudprofile;
        private const string _fotaProfile = fotaprofile;
        private const string _httpbootProfile = httpprofile;
        private const string _csosProfile = csosprofile;

        /// <summary>
        /// Exit codes of the utility when it cannot work on this PC, and the text ExecuteCommand
        /// puts in their place.
        /// </summary>
        private const int WMI_ACPI_NOT_SUPPORTED = 130;
        private const int WMI_ACPI_DATA_ERR = 131;
        private const int NO_BIOS_TABLES = 132;
        private const int NO_DLL_AVAILABLE = 133;
        private const string WMI_ACPI_ERR = "WMI_ACPI_ERR";
        private const string DLL_ERR = "DLL_ERR";

        /// <summary>
        /// Win32 ERROR_CHILD_PROCESS_BLOCKED: this process may not start child processes.
        /// </summary>
        private const int DONT_ALLOW_CHILD_PROCESS = 367;

        /// <summary>
        /// Extra one-second waits given to a utility that still responds after its time.
        /// </summary>
        private const int SLEEPINTERVAL = 10;

        private const string PROTECT_PLAIN = "CCTKN1:";
        private const string PROTECT_PASSPHRASE = "CCTKP1:";
        private const int PBKDF2_ITERATIONS = 100000;

        /// <summary>
        /// Held by the background load of this PC's values; waiting on it waits for that load.
        /// </summary>
        public static Mutex xmlloadlock = new Mutex();

        #endregion

        #region INI keys and line prefixes of the export

        private const string ABI_STRING = "Abi";
        private const string abiIniString = "Abi=";
        private const string advsmIniString = "Advsm=";
        private const string bootorderIniString = "BootOrder=";
        private const string kbdbacklitclrIniString = "KeyboardBackLightColor=";
        private const string CONNPRO_STRING = "ConnectionProfile";
        private const string connproIniString = "ConnectionProfile=";
        private const string CLOUDPRO_STRING = "CloudAppProfile";
        private const string cloudappProIniString = "CloudAppProfile=";
        private const string FOTAPRO_STRING = "FotaProfile";
        private const string fotaProIniString = "FotaProfile=";
        private const string HTTPBOOTPRO_STRING = "HttpBootProfile";
        private const string httpbootProIniString = "HttpBootProfile=";
        private const string CSOSPRO_STRING = "CsosProfile";
        private const string csosProIniString = "CsosProfile=";
        private const string PWDCFG_STRING = "PasswordConfiguration";
        private const string pwdcfgIniString = "PasswordConfiguration=";
        private const string SETUPPWD_STRING = "SetupPwd";
        private const string SYSPWD_STRING = "SysPwd";
        private const string HDDPWD_STRING = "HddPwd";

        /// <summary>
        /// Boot list names of the BootOrder lines.
        /// </summary>
        private const string LEGACY = "legacy";
        private const string UEFI = "uefi";

        /// <summary>
        /// ASM probe type (upper case) written as "CD" in the INI.
        /// </summary>
        public const string cooling_device_str = "COOLINGDEVICE";

        /// <summary>
        /// Resource key of each boot device type and the utility's token for it.
        /// </summary>
        private static readonly Dictionary<string, string> DeviceShortForms = new Dictionary<string, string>
        {
            { "L_BootOrderDev_FloppyDisk", "floppy" }, { "L_BootOrderDev_FloppyDiskUsb", "usbfloppy" },
            { "L_BootOrderDev_HardDisk", "hdd" }, { "L_BootOrderDev_CdRom", "cdrom" },
            { "L_BootOrderDev_CdRomUsb", "usbcdrom" }, { "L_BootOrderDev_Pcmcia", "pcmcia" },
            { "L_BootOrderDev_GenericUsb", "usbdev" }, { "L_BootOrderDev_HardDiskUsb", "usbhdd" },
            { "L_BootOrderDev_NicOnBoard", "embnic" }, { "L_BootOrderDev_Nic", "nic" },
            { "L_BootOrderDev_ZipUsb", "usbzip" }, { "L_BootOrderDev_GenericZipUsb", "zip" },
            { "L_BootOrderDev_Bev", "bev" }, { "L_BootOrderDev_Nic_Ipv4", "nicipv4" },
            { "L_BootOrderDev_Nic_Ipv6", "nicipv6" }, { "L_BootOrderDev_Fibrechannel", "fibrechannel" },
            { "L_BootOrderDev_Fibrechannelex", "fibrechannelex" }, { "L_BootOrderDev_I1394", "i1394" },
            { "L_BootOrderDev_I2o", "i2o" }, { "L_BootOrderDev_Infiniband", "infiniband" },
            { "L_BootOrderDev_Vendor", "vendor" }, { "L_BootOrderDev_UART", "uart" },
            { "L_BootOrderDev_Lun", "lun" }, { "L_BootOrderDev_Vlan", "vlan" },
            { "L_BootOrderDev_Nvme", "nvme" }, { "L_BootOrderDev_Uri", "uri" },
            { "L_BootOrderDev_Ufs", "ufs" }, { "L_BootOrderDev_Sd", "sd" },
            { "L_BootOrderDev_Bluetooth", "bluetooth" }, { "L_BootOrderDev_Wifi", "wifi" },
            { "L_BootOrderDev_Emmc", "emmc" }, { "L_BootOrderDev_Uefi", "uefi" }
        };

        #endregion

        #region What the utility reported about this PC

        public static bool IsInitialized;
        public static bool isWMIACPISupport;
        public static bool isDllAvailable;
        public static string CurrentSystemName = string.Empty;
        public static string CurrentSystemServiceTag = string.Empty;
        public static string CurrentBiosVer = string.Empty;
        public static bool IsSetupPwdRequired;
        public static bool IsSystemPwdRequired;
        public static bool IsConnProfileSet;
        public static bool IsCloudProfileSet;
        public static bool IsFotaProfileSet;
        public static bool IsHttpProfileSet;
        public static bool IsCsosProfileSet;

        /// <summary>
        /// True once this PC's values and capabilities are loaded.
        /// </summary>
        public static bool IsCapXmlLoaded;

        /// <summary>
        /// True once data was read from this PC (its capabilities or a BIOS Connect profile).
        /// </summary>
        public static bool key;

        /// <summary>
        /// Set by the last profile read: it failed for a password.
        /// </summary>
        public static bool IsPasswordError;

        /// <summary>
        /// The local-package tab asked for the password once already.
        /// </summary>
        public static bool IsLocalPackageTabCalled;

        /// <summary>
        /// Whether advanced battery charging and peak shift are on on this PC.
        /// </summary>
        public static bool AdvBatteryType;
        public static bool PeakshiftType;

        /// <summary>
        /// Build number of the program, shown beside its version.
        /// </summary>
        public static string CctkBuildVersion
        {
            get { return typeof(CCCTKOperations).Assembly.GetName().Version.Build.ToString(); }
        }

        private static bool? _isTorritixDebrandedSystem;

        /// <summary>
        /// True on a PC of the vendor's make sold under another name: its maker, as Windows
        /// reports it, is not Torritix. Read once, before Initialize runs.
        /// </summary>
        public static bool isTorritixDebrandedSystem
        {
            get
            {
                if (_isTorritixDebrandedSystem == null)
                {
                    _isTorritixDebrandedSystem = false;
                    try
                    {
                        using (var searcher = new System.Management.ManagementObjectSearcher("SELECT Manufacturer FROM Win32_ComputerSystem"))
                        {
                            foreach (System.Management.ManagementBaseObject system in searcher.Get())
                            {
                                string maker = Convert.ToString(system["Manufacturer"]);
                                _isTorritixDebrandedSystem = !string.IsNullOrEmpty(maker) && maker.IndexOf("Torritix", StringComparison.OrdinalIgnoreCase) < 0;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        _isTorritixDebrandedSystem = false;
                    }
                }
                return _isTorritixDebrandedSystem.Value;
            }
        }

        #endregion

        #region Caches

        /// <summary>
        /// Every option the program knows, from syscfg.xml, by option id.
        /// </summary>
        private static Dictionary<string, Option> CacheOfAllOptions = new Dictionary<string, Option>();
        private static Dictionary<string, Option> CacheOfOptionResourceStrings = new Dictionary<string, Option>();
        private static Dictionary<string, string> CacheOptionDescription = new Dictionary<string, string>();
        private static Dictionary<string, string> CacheCategories = new Dictionary<string, string>();

        /// <summary>
        /// This PC's options with their current values, by option id.
        /// </summary>
        private static Dictionary<string, Option> CacheOfHostSystemOptions = new Dictionary<string, Option>();

        /// <summary>
        /// The options of the recommended profiles shown, by option id; filled by the view that
        /// loads them, read by FindRecommendedOption.
        /// </summary>
        public static Dictionary<string, Option> CacheOfRecommendedOptions = new Dictionary<string, Option>();

        private static Dictionary<string, BootOrder> CacheOfHostLegacyBootOrder = new Dictionary<string, BootOrder>();
        private static Dictionary<string, BootOrder> CacheOfHostUefiBootOrder = new Dictionary<string, BootOrder>();
        private static BootOrderType CacheOfHostActiveBootOrderType = BootOrderType.NOTSET;
        private static ModeType CacheOfHostLegacyBootOrderSupport = ModeType.Disabled;
        private static Dictionary<string, ASM> CacheOfHostASM = new Dictionary<string, ASM>();
        private static Dictionary<string, AdvBatChrgCfg> CacheOfHostAdvBattCfg = new Dictionary<string, AdvBatChrgCfg>();
        private static Dictionary<string, PeakShiftConfig> CacheOfHostPeakShiftCfg = new Dictionary<string, PeakShiftConfig>();

        private static Dictionary<string, ConnectProfile> CacheBIOSConnectConnectionProfile = new Dictionary<string, ConnectProfile>();
        private static Dictionary<string, CloudAppBIOSProfile> CacheBIOSConnectCloudAppProfile = new Dictionary<string, CloudAppBIOSProfile>();
        private static Dictionary<string, FOTABIOSProfile> CacheBIOSConnectFOTAProfile = new Dictionary<string, FOTABIOSProfile>();
        private static Dictionary<string, HttpBootBIOSProfile> CacheBIOSConnectHttpBootProfile = new Dictionary<string, HttpBootBIOSProfile>();
        private static Dictionary<string, CsosBIOSProfile> CacheBIOSConnectCsosProfile = new Dictionary<string, CsosBIOSProfile>();

        /// <summary>
        /// The ABI keys of the ABI popup, by row index.
        /// </summary>
        public static Dictionary<int, ABI_Keys> CacheABIOptions = new Dictionary<int, ABI_Keys>();

        #endregion

        #region Values the popups keep per view mode

        /// <summary>
        /// BIOS Connect profiles as the comma lists of the Read*Profile methods.
        /// </summary>
        public static string HostConnectProfileVal = string.Empty;
        public static string GenericConnectProfileVal = string.Empty;
        public static string SavedConnectProfileVal = string.Empty;
        public static string RecommendedConnectProfileVal = string.Empty;
        public static string HostCloudAppProfileVal = string.Empty;
        public static string GenericCloudAppProfileVal = string.Empty;
        public static string SavedCloudAppProfileVal = string.Empty;
        public static string RecommendedCloudAppProfileVal = string.Empty;
        public static string HostFOTAProfileVal = string.Empty;
        public static string GenericFOTAProfileVal = string.Empty;
        public static string SavedFOTAProfileVal = string.Empty;
        public static string RecommendedFOTAProfileVal = string.Empty;
        public static string HostHttpBootProfileVal = string.Empty;
        public static string GenericHttpBootProfileVal = string.Empty;
        public static string SavedHttpBootProfileVal = string.Empty;
        public static string RecommendedHttpBootProfileVal = string.Empty;
        public static string HostCSOSProfileVal = string.Empty;
        public static string GenericCSOSProfileVal = string.Empty;
        public static string SavedCSOSProfileVal = string.Empty;
        public static string RecommendedCSOSProfileVal = string.Empty;

        /// <summary>
        /// ABI popup value "clear provisioning;setup;system;HDD password"; never null and always
        /// four fields, as the export splits it.
        /// </summary>
        public static string HostAbiVal = "False;;;";
        public static string GenericAbiVal = "False;;;";
        public static string SavedAbiVal = "False;;;";
        public static string RecommendedAbiVal = "False;;;";

        /// <summary>
        /// Password rules "min length,lower,upper,digit,special"; SAVED and RECOMMENDED share one.
        /// </summary>
        public static string HostPwdRulesVal = string.Empty;
        public static string GenericPwdRulesVal = string.Empty;
        public static string SavedPwdRulesVal = string.Empty;
        public static bool isPwdRuleModified;

        public static bool IsAbiProvisioned;
        public static bool IsPasswordAdded;
        public static bool IsAbiPayloadCreated;
        public static bool addprovi;
        public static bool deletekey;

        /// <summary>
        /// Set by the export dialog: the exported executable carries the ABI state.
        /// </summary>
        public static bool abienable;

        /// <summary>
        /// Set for an export whose settings are served by the ABI session service; the signing
        /// keys and method go with that session.
        /// </summary>
        public static bool isABISCE;
        public static ABI_Keys signingKeyProv;
        public static ABI_Keys signingKeyComm;
        public static string signingMethod = string.Empty;

        /// <summary>
        /// Set to write the INI a second time after it was protected.
        /// </summary>
        public static bool isRewriteINI;

        /// <summary>
        /// Set by an export for each profile XML to copy beside the INI.
        /// </summary>
        private static bool IsConnProfileExported;
        private static bool IsCloudProfileExported;
        private static bool IsFotaProfileExported;
        private static bool IsHttpProfileExported;
        private static bool IsCsosProfileExported;

        /// <summary>
        /// The "Not Specified" placeholder of the grid.
        /// </summary>
        private static string __notSpecified
        {
            get { return App.controllib_rm.GetString("L_NotSpecified") ?? "Not Specified"; }
        }

        #endregion

        #region Start

        /// <summary>
        /// Sets the folders and the utility's path, asks the utility whether it can work on this
        /// PC and for the system values, the password state and the BIOS Connect profiles set, then
        /// loads this PC's values and capabilities in the background under xmlloadlock.
        /// </summary>
        public static void Initialize()
        {
            CctkExePath = Path.Combine(App.ExeDirectory, "cctk.exe");
            CreateSecureDirectory(UserDataPath);
            CreateSecureDirectory(BIOSConnectPath);
            CreateSecureDirectory(ABIPath);

            string output = string.Empty;
            if (ExecuteCommand(CctkExePath, "--SysName", ref output, false) != STATUS.SUCCESS)
            {
                // Without a working utility the local tab shows why; the other tabs still work.
                isWMIACPISupport = output != WMI_ACPI_ERR;
                isDllAvailable = false;
                IsInitialized = true;
                return;
            }
            isWMIACPISupport = true;
            isDllAvailable = true;
            CurrentSystemName = output;
            CurrentSystemServiceTag = QueryValue("SvcTag");
            CurrentBiosVer = QueryValue("BiosVer");
            IsSetupPwdRequired = QueryValue("SetupPwd") == "Set";
            IsSystemPwdRequired = QueryValue("SysPwd") == "Set";
            IsConnProfileSet = QueryValue("ConnectionProfile") == "Set";
            IsCloudProfileSet = QueryValue("CloudAppProfile") == "Set";
            IsFotaProfileSet = QueryValue("FotaProfile") == "Set";
            IsHttpProfileSet = QueryValue("HttpBootProfile") == "Set";
            IsCsosProfileSet = QueryValue("CsosProfile") == "Set";

            using (ManualResetEvent started = new ManualResetEvent(false))
            {
                Thread loader = new Thread(() => LoadHostData(started));
                loader.IsBackground = true;
                loader.Start();
                // The loader holds the lock before Initialize returns, so a wait on it waits for
                // the load.
                started.WaitOne();
            }
            IsInitialized = true;
        }

        /// <summary>
        /// The value the utility prints for "--name", or empty.
        /// </summary>
        private static string QueryValue(string name)
        {
            string output = string.Empty;
            if (ExecuteCommand(CctkExePath, "--" + name, ref output, false) != STATUS.SUCCESS)
            {
                return string.Empty;
            }
            return output;
        }

        /// <summary>
        /// Runs on the loader thread: has the utility write this PC's capability XML, loads it and,
        /// when no password guards them, the BIOS Connect profiles.
        /// </summary>
        private static void LoadHostData(ManualResetEvent started)
        {
            xmlloadlock.WaitOne();
            started.Set();
            try
            {
                string capPath = Path.Combine(UserDataPath, capfilename);
                string output = string.Empty;
                ExecuteCommand(CctkExePath, "-O \"" + capPath + "\"", ref output, true);
                if (File.Exists(capPath))
                {
                    ReadCapabilityXml(LoadFromFile(capPath));
                    key = true;
                    if (!IsSystemPwdRequired && !IsSetupPwdRequired)
                    {
                        FormSetupPassArgumentForGetProfiles(string.Empty);
                        IsLocalPackageTabCalled = true;
                    }
                    IsCapXmlLoaded = true;
                }
            }
            catch (Exception ex)
            {
                App.Instance.Dispatcher.BeginInvoke(new Action(() => App.Instance.ShowWindowAlert(ex)));
            }
            finally
            {
                xmlloadlock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Fills the caches of this PC from the capability XML (schema in README.md).
        /// </summary>
        private static void ReadCapabilityXml(XElement capabilities)
        {
            CacheOfHostSystemOptions.Clear();
            foreach (XElement element in capabilities.Elements("option"))
            {
                Option option = new Option();
                string optionId = (string)element.Attribute("option_id");
                option.OptionId = optionId;
                option.OptionName = optionId;
                option.Name = optionId;
                option.CommandLine = "--" + optionId;
                string current = (string)element.Element("current") ?? string.Empty;
                foreach (XElement value in element.Elements("value"))
                {
                    option.PossibleValues.Add(value.Value, optionId);
                }
                if (option.PossibleValues.Count == 0)
                {
                    option.PossibleValues.Add(current, optionId);
                }
                option.InitialValue = current;
                option.ValuetoSet = current;
                // The type is set after the value, so the value is taken as read, not checked as
                // a user's entry.
                if ((string)element.Attribute("dynamic") == "true")
                {
                    option.Dynamic_Attribute = true;
                    option.Type = (string)element.Attribute("type") ?? string.Empty;
                }
                CacheOfHostSystemOptions[optionId] = option;
            }

            CacheOfHostLegacyBootOrder.Clear();
            CacheOfHostUefiBootOrder.Clear();
            XElement bootorder = capabilities.Element("bootorder");
            if (bootorder != null)
            {
                CacheOfHostActiveBootOrderType = (string)bootorder.Attribute("active") == LEGACY ? BootOrderType.LEGACY : BootOrderType.UEFI;
                CacheOfHostLegacyBootOrderSupport = (string)bootorder.Attribute("legacysupport") == "true" ? ModeType.Enabled : ModeType.Disabled;
                foreach (XElement device in bootorder.Elements("device"))
                {
                    bool legacy = (string)device.Attribute("list") == LEGACY;
                    Dictionary<string, BootOrder> list = legacy ? CacheOfHostLegacyBootOrder : CacheOfHostUefiBootOrder;
                    string[] shortform = ((string)device.Attribute("shortform") ?? string.Empty).Split('.');
                    string resourceKey = DeviceShortForms.FirstOrDefault(d => d.Value == shortform[0]).Key;
                    BootOrder entry = new BootOrder(legacy ? BootOrderType.LEGACY : BootOrderType.UEFI);
                    entry.Sequence = (list.Count + 1).ToString();
                    entry.DevNumber = shortform.Length > 1 ? shortform[1] : "0";
                    entry.DevType = resourceKey != null ? App.rm.GetString(resourceKey) : shortform[0];
                    entry.Status = (string)device.Attribute("enabled") != "false";
                    list.Add(entry.Sequence, entry);
                }
            }

            CacheOfHostASM.Clear();
            foreach (XElement probe in capabilities.Elements("advsm").Elements("probe"))
            {
                ASM asm = new ASM
                {
                    Type = (string)probe.Attribute("type") ?? string.Empty,
                    Index = (string)probe.Attribute("index") ?? string.Empty,
                    Description = (string)probe.Attribute("description") ?? string.Empty,
                    Location = (string)probe.Attribute("location") ?? string.Empty,
                    Max = (string)probe.Attribute("max") ?? string.Empty,
                    Min = (string)probe.Attribute("min") ?? string.Empty,
                    CMax = (string)probe.Attribute("cmax") ?? string.Empty,
                    NCUT = (string)probe.Attribute("ncut") ?? string.Empty,
                    IsHostValue = true
                };
                CacheOfHostASM[asm.Type + "_" + asm.Index] = asm;
            }

            CacheOfHostAdvBattCfg.Clear();
            XElement battery = capabilities.Element("advbatterycfg");
            if (battery != null)
            {
                AdvBatteryType = (string)battery.Attribute("enabled") == "true";
                LoadBatterySettingstoDefaults();
                foreach (XElement day in battery.Elements("day"))
                {
                    if (CacheOfHostAdvBattCfg.TryGetValue((string)day.Attribute("name") ?? string.Empty, out AdvBatChrgCfg config))
                    {
                        config.BeginingOfDay = (string)day.Attribute("begin") ?? config.BeginingOfDay;
                        config.WorkPeriod = (string)day.Attribute("work") ?? config.WorkPeriod;
                    }
                }
            }

            CacheOfHostPeakShiftCfg.Clear();
            XElement peakshift = capabilities.Element("peakshiftcfg");
            if (peakshift != null)
            {
                PeakshiftType = (string)peakshift.Attribute("enabled") == "true";
                LoadPeakShiftSettingstoDefaults();
                foreach (XElement day in peakshift.Elements("day"))
                {
                    if (CacheOfHostPeakShiftCfg.TryGetValue((string)day.Attribute("name") ?? string.Empty, out PeakShiftConfig config))
                    {
                        config.Start = (string)day.Attribute("start") ?? config.Start;
                        config.End = (string)day.Attribute("end") ?? config.End;
                        config.ChargeStart = (string)day.Attribute("chargestart") ?? config.ChargeStart;
                    }
                }
            }
        }

        #endregion

        #region Option files and lookups

        /// <summary>
        /// Fills CacheOfAllOptions from syscfg.xml beside the program: every option the program
        /// knows, its type, category, limits and values. Categories are named by the CATEGORY_*
        /// keys of OptionNames.xml, so LoadDescriptionAndCategory runs first.
        /// </summary>
        public static STATUS LoadSysCfgXml()
        {
            try
            {
                if (!IsInitialized)
                {
                    Initialize();
                }
                CacheOfAllOptions.Clear();
                XElement syscfg = LoadFromFile(Path.Combine(App.ExeDirectory, syscfgfilename));
                foreach (XElement element in syscfg.Elements("option_list").Elements("option"))
                {
                    string optionId = (string)element.Attribute("option_id");
                    string category = (string)element.Attribute("category") ?? string.Empty;
                    string type = (string)element.Attribute("type") ?? string.Empty;
                    Option option = new Option();
                    option.OptionId = optionId;
                    option.OptionName = optionId;
                    option.Name = optionId;
                    option.CommandLine = "--" + optionId;
                    option.Category = CacheCategories.TryGetValue(category, out string categoryText) ? categoryText : category;
                    option.Min_Value = (string)element.Attribute("min") ?? string.Empty;
                    option.Max_Value = (string)element.Attribute("max") ?? string.Empty;
                    option.Masked = type.ToUpper().Contains("PASSWORD");
                    option.PossibleValues.Add(__notSpecified, optionId);
                    foreach (XElement value in element.Elements("value"))
                    {
                        option.PossibleValues.Add(value.Value, optionId);
                    }
                    option.ValuetoSet = __notSpecified;
                    option.Type = type;
                    CacheOfAllOptions.Add(optionId, option);
                }
            }
            catch (Exception exec)
            {
                App.Instance.ShowWindowAlert(exec);
                return STATUS.FAIL;
            }
            return STATUS.SUCCESS;
        }

        /// <summary>
        /// This PC's option of that id, or null when this PC lacks it.
        /// </summary>
        public static Option FindHostOption(string optionId)
        {
            return CacheOfHostSystemOptions.TryGetValue(optionId ?? string.Empty, out Option option) ? option : null;
        }

        /// <summary>
        /// The recommended option of that id, or null when no recommended profile shown sets it.
        /// </summary>
        public static Option FindRecommendedOption(string optionId)
        {
            return CacheOfRecommendedOptions.TryGetValue(optionId ?? string.Empty, out Option option) ? option : null;
        }

        /// <summary>
        /// The utility's token for a boot device type as the boot-order editor shows it, or an
        /// empty string for a type it does not know.
        /// </summary>
        public static string LookupDeviceShortForm(string devType)
        {
            foreach (KeyValuePair<string, string> device in DeviceShortForms)
            {
                if (App.rm.GetString(device.Key) == devType)
                {
                    return device.Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// True when the text holds a character outside printable ASCII (space to '~').
        /// </summary>
        public static bool IsUnprintableChar(string text)
        {
            return (text ?? string.Empty).Any(c => c < ' ' || c > '~');
        }

        /// <summary>
        /// Creates the folder, when missing, with access rules that do not inherit from its parent:
        /// full control for the user, administrators and the system only.
        /// </summary>
        public static void CreateSecureDirectory(string dir)
        {
            if (Directory.Exists(dir))
            {
                return;
            }
            DirectorySecurity security = new DirectorySecurity();
            security.SetAccessRuleProtection(true, false);
            InheritanceFlags inherit = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
            foreach (IdentityReference identity in new IdentityReference[]
            {
                WindowsIdentity.GetCurrent().User,
                new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null),
                new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null)
            })
            {
                security.AddAccessRule(new FileSystemAccessRule(identity, FileSystemRights.FullControl, inherit, PropagationFlags.None, AccessControlType.Allow));
            }
            Directory.CreateDirectory(dir, security);
        }

        /// <summary>
        /// The error code of the last failed system call of this thread (a process start).
        /// </summary>
        private static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }

        private static XElement LoadFromFile(string path)
        {
            return XElement.Load(path);
        }

        private static XElement LoadFromResource(string manifestName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(manifestName))
            {
                return XElement.Load(stream);
            }
        }

        #endregion

        #region Export helpers

        /// <summary>
        /// Escapes the quotes of a value for the command line of the exported executable.
        /// </summary>
        private static string NormalizeStringInput(string input)
        {
            return input.Replace("\"", "\\\"");
        }

        /// <summary>
        /// The parts of a BootOrder line for the list the BootInfo names: "uefi" or "legacy",
        /// then each device in boot order, "+token" when enabled, "-token" when disabled. Empty
        /// when the list has no device.
        /// </summary>
        private static string FormatBootOrderString(BootInfo bootInfo)
        {
            bool uefi = bootInfo.BootConfigType == BootOrderType.UEFI;
            List<BootOrder> list = uefi ? bootInfo.BootOrderUefiList : bootInfo.BootOrderLegacyList;
            List<string> entries = (list ?? new List<BootOrder>())
                .Where(device => !string.IsNullOrEmpty(device.Shortform))
                .Select(device => (device.Status ? "+" : "-") + device.Shortform)
                .ToList();
            if (entries.Count == 0)
            {
                return string.Empty;
            }
            return (uefi ? UEFI : LEGACY) + "," + string.Join(",", entries);
        }

        /// <summary>
        /// AdvBatteryChargeCfg value: "Enabled" or "Disabled", then "Day-begin-work period" per day.
        /// Empty when no day is set.
        /// </summary>
        private static string FormatBatChrgString(BatteryInfo batteryInfo)
        {
            if (batteryInfo.batlist == null || batteryInfo.batlist.Count == 0)
            {
                return string.Empty;
            }
            return (batteryInfo.advbatteryType ? CCTK_Constants.ENABLED_PLDM : CCTK_Constants.DISABLED_PLDM) + "," +
                string.Join(",", batteryInfo.batlist.Select(day => day.DayName + "-" + day.BeginingOfDay + "-" + day.WorkPeriod));
        }

        /// <summary>
        /// PeakShiftCfg value: "Enabled" or "Disabled", then "Day-start-end-charge start" per day.
        /// Empty when no day is set.
        /// </summary>
        private static string FormatPeakShiftString(PeakShiftInfo peakShiftInfo)
        {
            if (peakShiftInfo.peakshiftlist == null || peakShiftInfo.peakshiftlist.Count == 0)
            {
                return string.Empty;
            }
            return (peakShiftInfo.peakshiftType ? CCTK_Constants.ENABLED_PLDM : CCTK_Constants.DISABLED_PLDM) + "," +
                string.Join(",", peakShiftInfo.peakshiftlist.Select(day => day.DayName + "-" + day.Start + "-" + day.End + "-" + day.ChargeStart));
        }

        /// <summary>
        /// Writes this PC's settings as they are (express export): every setting this PC reports,
        /// but read-only ones, passwords and BIOS Connect profiles.
        /// </summary>
        private static void WriteExpressHostData(ref CIni iniObj)
        {
            foreach (Option option in CacheOfHostSystemOptions.Values)
            {
                string type = CacheOfAllOptions.TryGetValue(option.OptionId, out Option known) ? known.Type.ToUpper() : option.Type.ToUpper();
                if (type.Contains("READONLY") || type.Contains("PASSWORD") || type.Contains("PRO") || string.IsNullOrEmpty(option.ValuetoSet))
                {
                    continue;
                }
                iniObj.SetValue("cctk", option.OptionName, option.ValuetoSet);
            }
            if (CacheOfHostAdvBattCfg.Count > 0)
            {
                iniObj.SetValue("cctk", "AdvBatteryChargeCfg", FormatBatChrgString(new BatteryInfo { advbatteryType = AdvBatteryType, batlist = CacheOfHostAdvBattCfg.Values.ToList() }));
            }
            if (CacheOfHostPeakShiftCfg.Count > 0)
            {
                iniObj.SetValue("cctk", "PeakShiftCfg", FormatPeakShiftString(new PeakShiftInfo { peakshiftType = PeakshiftType, peakshiftlist = CacheOfHostPeakShiftCfg.Values.ToList() }));
            }
        }

        /// <summary>
        /// Splits a profile's comma list; null when it is not a full list of that profile.
        /// </summary>
        private static string[] ProfileFields(string csv, int count)
        {
            string[] fields = SplitProfileFields(csv ?? string.Empty);
            return fields.Length == count ? fields : null;
        }

        /// <summary>
        /// One field of a profile's comma list, with '%' and ',' written as %25 and %2C, so that a
        /// comma inside an SSID, key, URL or certificate text does not split the field.
        /// </summary>
        public static string EscapeProfileField(string field)
        {
            return (field ?? string.Empty).Replace("%", "%25").Replace(",", "%2C");
        }

        /// <summary>
        /// Splits a profile's comma list into its fields, each read back as EscapeProfileField
        /// wrote it.
        /// </summary>
        public static string[] SplitProfileFields(string csv)
        {
            return csv.Split(',').Select(field => field.Replace("%2C", ",").Replace("%25", "%")).ToArray();
        }

        /// <summary>
        /// Writes a profile XML into BIOSConnectPath; a list that is not complete removes the file
        /// left by an earlier export instead. The XML is the same for both exports.
        /// </summary>
        private static void WriteProfileXml(string fileName, XElement profile)
        {
            string path = Path.Combine(BIOSConnectPath, fileName);
            if (profile == null)
            {
                File.Delete(path);
                return;
            }
            Directory.CreateDirectory(BIOSConnectPath);
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                new XDocument(new XDeclaration("1.0", "utf-8", null), profile).Save(writer);
            }
        }

        private static XElement UrlInfo(string type, string url, string cert)
        {
            return new XElement("UrlInfo", new XAttribute("Type", type), new XElement("Url", url),
                new XElement("CertInfo", new XElement("cert", cert)));
        }

        private static XElement UrlResponseInfo(string type, string signed, string cert)
        {
            return new XElement("UrlResponseInfo", new XAttribute("Type", type),
                new XElement("Signed", new XAttribute("Value", signed), new XElement("CertInfo", new XElement("cert", cert))));
        }

        private static XElement IntegrityInfo(string algorithm, string digest, string signValue)
        {
            return new XElement("IntegrityInfo", new XElement("Algorithm", algorithm), new XElement("Digest", digest),
                new XElement("SignValue", signValue));
        }

        /// <summary>
        /// Connection profile from the 8-field list of ReadConnectionProfile.
        /// </summary>
        private static void WriteConnectionProfileXml(string csv, bool bExportExe)
        {
            string[] f = ProfileFields(csv, 8);
            WriteProfileXml(connprofile, f == null ? null :
                new XElement("ConnectionProfile", new XAttribute("PreferredInterface", f[0]),
                    new XElement("Auto", f[6]),
                    new XElement("Wi-Fi", new XElement("ssid", new XAttribute("Hidden", f[7])), new XElement("SsidName", f[1]),
                        new XElement("AuthorizationInfo", new XElement("PreSharedKey", f[2]))),
                    IntegrityInfo(f[3], f[4], f[5])));
        }

        /// <summary>
        /// Cloud application profile from the 10-field list of ReadCloudAppProfile (the response
        /// URL, field 5, is the request URL again and is not written).
        /// </summary>
        private static void WriteCloudProfileXml(string csv, bool bExportExe)
        {
            WriteProfileXml(cloudprofile, CloudAppStyleProfile("CloudAppProfile", ProfileFields(csv, 10)));
        }

        /// <summary>
        /// Firmware-over-the-air profile, the same fields as the cloud application profile.
        /// </summary>
        private static void WriteFOTAProfileXml(string csv, bool bExportExe)
        {
            WriteProfileXml(fotaprofile, CloudAppStyleProfile("FotaProfile", ProfileFields(csv, 10)));
        }

        private static XElement CloudAppStyleProfile(string name, string[] f)
        {
            if (f == null)
            {
                return null;
            }
            return new XElement(name, UrlInfo(f[0], f[1], f[2]), UrlResponseInfo(f[3], f[5], f[6]), IntegrityInfo(f[7], f[8], f[9]));
        }

        /// <summary>
        /// HTTPS boot profile from the 6-field list of ReadHttpBootProfile.
        /// </summary>
        private static void WriteHttpBootProfileXml(string csv, bool bExportExe)
        {
            string[] f = ProfileFields(csv, 6);
            WriteProfileXml(httpprofile, f == null ? null :
                new XElement("HttpBootProfile", UrlInfo(f[0], f[1], f[2]), IntegrityInfo(f[3], f[4], f[5])));
        }

        /// <summary>
        /// CSOS profile from the 21-field list of ReadCsosProfile (fields 8 and 15 repeat URLs and
        /// are not written).
        /// </summary>
        private static void WriteCsosProfileXml(string csv, bool bExportExe)
        {
            string[] f = ProfileFields(csv, 21);
            WriteProfileXml(csosprofile, f == null ? null :
                new XElement("CsosProfile", new XAttribute("OauthEnabled", f[0]),
                    UrlInfo(f[11], f[12], f[13]), UrlResponseInfo(f[14], f[16], f[17]),
                    new XElement("OauthInfo", new XElement("clientId", f[1]), new XElement("clientSecret", f[2]),
                        new XElement("OauthGrant", f[3]), UrlInfo(f[4], f[5], f[6]), UrlResponseInfo(f[7], f[9], f[10])),
                    IntegrityInfo(f[18], f[19], f[20])));
        }

        /// <summary>
        /// Reads the profile XMLs an export placed beside a saved package back into the SAVED
        /// values of the profile popups; a profile without a readable file there is empty. These
        /// are not read from this PC, so key keeps its value.
        /// </summary>
        public static void LoadSavedProfiles(string folder)
        {
            bool hostDataRead = key;
            SavedConnectProfileVal = ReadConnectionProfile(ReadFileBeside(folder, connprofile));
            SavedCloudAppProfileVal = ReadCloudAppProfile(ReadFileBeside(folder, cloudprofile));
            SavedFOTAProfileVal = ReadFotaProfile(ReadFileBeside(folder, fotaprofile));
            SavedHttpBootProfileVal = ReadHttpBootProfile(ReadFileBeside(folder, httpprofile));
            SavedCSOSProfileVal = ReadCsosProfile(ReadFileBeside(folder, csosprofile));
            key = hostDataRead;
        }

        private static string ReadFileBeside(string folder, string fileName)
        {
            string path = Path.Combine(folder ?? string.Empty, fileName);
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        /// <summary>
        /// Writes the ABI keys of the ABI popup to ABI_Payload.xml in BIOSConnectPath, in the key
        /// file schema the ABI popup reads.
        /// </summary>
        private static void WriteABIKeysXml()
        {
            XElement keys = new XElement("ABI_Keys");
            foreach (ABI_Keys abiKey in CacheABIOptions.Values)
            {
                XElement element = new XElement(abiKey.keyType == "Provisioning" ? "Provisioning_Key" : "Command_Key",
                    new XElement("Provision_Operation", abiKey.provOperation ?? string.Empty),
                    new XElement("Certificate", abiKey.certificate ?? string.Empty));
                if (abiKey.isPrivateKeySelected)
                {
                    element.Add(new XElement("Private", abiKey.privatekey ?? string.Empty));
                    element.Add(new XElement("PrivatePass", abiKey.privatekeypass ?? string.Empty));
                }
                keys.Add(element);
            }
            WriteProfileXml(abipayloadfile, keys);
        }

        /// <summary>
        /// Keeps the configuration of an ABI session for the session service: one XML file per
        /// session in UserDataPath\ABISessions, with the signing method and key thumbprints.
        /// </summary>
        private static void storeExportConfigurationToDb(Guid sessionID, string configuration, string method, string thumbprint)
        {
            string folder = Path.Combine(UserDataPath, "ABISessions");
            CreateSecureDirectory(folder);
            new XElement("ABISession", new XAttribute("Id", sessionID), new XAttribute("SigningMethod", method ?? string.Empty),
                new XAttribute("Thumbprint", thumbprint ?? string.Empty), new XElement("Configuration", configuration))
                .Save(Path.Combine(folder, sessionID + ".xml"));
        }

        #endregion

        #region Protection of exported files

        /// <summary>
        /// Protects the exported INI as EncType says and returns the path of the protected copy
        /// (a new temporary file), or an empty string when it stays plain. The format is in
        /// README.md; the utility's -M and -X undo it.
        /// </summary>
        private static string fileDataProtect(string path, string passphrase, bool bExportExe, string EncType)
        {
            if (EncType != "EncWithPassphrase" && EncType != "EncWithoutPassphrase")
            {
                return string.Empty;
            }
            string protectedPath = Path.GetTempFileName();
            File.WriteAllText(protectedPath, ProtectData(File.ReadAllBytes(path), EncType == "EncWithPassphrase" ? passphrase : null), Encoding.ASCII);
            return protectedPath;
        }

        /// <summary>
        /// Protects a profile XML in place as EncType says; a file already protected stays as it is.
        /// </summary>
        private static void filexmlDataProtect(string xmlPath, string passphrase, bool bExportExe, string EncType)
        {
            if (EncType != "EncWithPassphrase" && EncType != "EncWithoutPassphrase")
            {
                return;
            }
            string text = File.ReadAllText(xmlPath);
            if (text.StartsWith(PROTECT_PLAIN) || text.StartsWith(PROTECT_PASSPHRASE))
            {
                return;
            }
            File.WriteAllText(xmlPath, ProtectData(File.ReadAllBytes(xmlPath), EncType == "EncWithPassphrase" ? passphrase : null), Encoding.ASCII);
        }

        /// <summary>
        /// "CCTKN1:" + Base64 of the data without a passphrase; with one, "CCTKP1:" + Base64 of
        /// salt, IV, AES-256-CBC ciphertext and HMAC-SHA256 tag, keys from PBKDF2-SHA256.
        /// </summary>
        private static string ProtectData(byte[] data, string passphrase)
        {
            if (string.IsNullOrEmpty(passphrase))
            {
                return PROTECT_PLAIN + Convert.ToBase64String(data);
            }
            byte[] salt = new byte[16];
            byte[] iv = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
                random.GetBytes(iv);
            }
            byte[] keys;
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(passphrase), salt, PBKDF2_ITERATIONS, HashAlgorithmName.SHA256))
            {
                keys = pbkdf2.GetBytes(64);
            }
            byte[] ciphertext;
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform encryptor = aes.CreateEncryptor(keys.Take(32).ToArray(), iv))
                {
                    ciphertext = encryptor.TransformFinalBlock(data, 0, data.Length);
                }
            }
            byte[] body = salt.Concat(iv).Concat(ciphertext).ToArray();
            byte[] tag;
            using (HMACSHA256 hmac = new HMACSHA256(keys.Skip(32).ToArray()))
            {
                tag = hmac.ComputeHash(body);
            }
            return PROTECT_PASSPHRASE + Convert.ToBase64String(body.Concat(tag).ToArray());
        }

        #endregion
    }
}
