/*
 * Defines the in-memory model of a configuration and a table of fixed limits and setting names.
 * ConfigInfo is the root: it holds a flat list of Option entries plus one container object per
 * feature area (boot order, ASM, battery, peak shift and several profile kinds). Each container
 * wraps one or more lists that its constructor creates empty, so a newly built ConfigInfo can be
 * filled by adding items straight away. Constant groups numeric bounds and the text names used for
 * settings and outputs.
 */
using CCTK;
using System;
using System.Collections.Generic;
using System.Management;

namespace CCTK.DataClasses
{
    public class ConfigInfo
    {
        /// <summary>
        /// General options sit in this flat list, kept apart from the feature containers below,
        /// which each carry their own typed lists.
        /// </summary>
        public List<Option> OptionList { get; set; }
        public BootInfo BootConfig { get; set; }
        public AsmInfo asmConfig { get; set; }
        public BatteryInfo batConfig { get; set; }
        public PeakShiftInfo peakshiftConfig { get; set; }
        public ConnectProfileInfo connectProfileConfig { get; set; }
        public CloudProfileInfo cloudProfileConfig { get; set; }
        public FOTAProfileInfo fotaProfileConfig { get; set; }
        public HttpBootProfileInfo httpbootProfileConfig { get; set; }
        public CsosProfileInfo csosProfileConfig { get; set; }
        
        /// <summary>
        /// Building every container here means a fresh ConfigInfo has no null members, but all
        /// setters are public, so a caller can still replace any of them later, including with
        /// null.
        /// </summary>
        public ConfigInfo()
        {
            OptionList = new List<Option>();
            BootConfig = new BootInfo();
            asmConfig = new AsmInfo();
            batConfig = new BatteryInfo();
            peakshiftConfig = new PeakShiftInfo();
            connectProfileConfig = new ConnectProfileInfo();
            cloudProfileConfig = new CloudProfileInfo();
            fotaProfileConfig = new FOTAProfileInfo();
            httpbootProfileConfig = new HttpBootProfileInfo();
            csosProfileConfig = new CsosProfileInfo();
        }
    }

    /// <summary>
    /// Keeps two independent ordered lists, one for UEFI and one for Legacy, plus two order-type
    /// values that say which kind is configured and which is active.
    /// </summary>
    public class BootInfo
    {

        public Torritix.CCTK.BusinessLogic.BootOrderType BootConfigType { get; set; }
        public Torritix.CCTK.BusinessLogic.BootOrderType ActiveBootType { get; set; }
        public Torritix.CCTK.BusinessLogic.ModeType LegacyBootSupport { get; set; }
        public List<BootOrder> BootOrderUefiList { get; set; }
        public List<BootOrder> BootOrderLegacyList { get; set; }

        public BootInfo()
        {
            // Both order types start as NOTSET; LegacyBootSupport is not assigned, so it keeps
            // default(ModeType), the enum's zero value.
            BootConfigType = Torritix.CCTK.BusinessLogic.BootOrderType.NOTSET;
            ActiveBootType = Torritix.CCTK.BusinessLogic.BootOrderType.NOTSET;
            BootOrderLegacyList = new List<BootOrder>();
            BootOrderUefiList = new List<BootOrder>();
        }
    }
    /// <summary>
    /// This container and the four below it have the same shape: a single list, created empty by
    /// the constructor.
    /// </summary>
    public class ConnectProfileInfo
    {
        public List<ConnectProfile> connectProfileList { get; set; }


        public ConnectProfileInfo()
        {
            connectProfileList = new List<ConnectProfile>();
        }
    }

    public class CloudProfileInfo
    {
        public List<CloudAppBIOSProfile> CloudProfileList { get; set; }


        public CloudProfileInfo()
        {
            CloudProfileList = new List<CloudAppBIOSProfile>();
        }
    }

    public class FOTAProfileInfo
    {
        public List<FOTABIOSProfile> FOTAProfileList { get; set; }


        public FOTAProfileInfo()
        {
            FOTAProfileList = new List<FOTABIOSProfile>();
        }
    }

    public class HttpBootProfileInfo
    {
        public List<HttpBootBIOSProfile> HttpBootProfileList { get; set; }


        public HttpBootProfileInfo()
        {
            HttpBootProfileList = new List<HttpBootBIOSProfile>();
        }
    }

    public class CsosProfileInfo
    {
        public List<CsosBIOSProfile> CsosProfileList { get; set; }


        public CsosProfileInfo()
        {
            CsosProfileList = new List<CsosBIOSProfile>();
        }
    }

    /// <summary>
    /// Wraps the list of ASM entries, which starts empty.
    /// </summary>
    public class AsmInfo
    {
        
        public List<ASM> asmList { get; set; }


        public AsmInfo()
        {
            asmList = new List<ASM>();
        }
    }

    /// <summary>
    /// Pairs a list of advanced charge entries with a boolean flag; the two are separate
    /// properties, and nothing here keeps the flag in step with the list's contents.
    /// </summary>
    public class BatteryInfo
    {

        public List<AdvBatChrgCfg> batlist { get; set; }
        public bool advbatteryType { get; set; }

        public BatteryInfo()
        {
            batlist = new List<AdvBatChrgCfg>();
            // Assigning false only restates the bool default; the flag and the empty list together
            // form the starting state.
            advbatteryType = false;
        }

    }
    /// <summary>
    /// Same shape as BatteryInfo: a list of peak-shift entries plus a boolean flag that starts
    /// false.
    /// </summary>
    public class PeakShiftInfo
    {

        public List<PeakShiftConfig> peakshiftlist { get; set; }
        public bool peakshiftType { get; set; }

        public PeakShiftInfo()
        {
            peakshiftlist = new List<PeakShiftConfig>();
            peakshiftType = false;
        }

    }


    /// <summary>
    /// Only the peak-shift threshold (15 to 100) and the ignition debounce cycle (50 to 5000) have
    /// their own minimum constants here; INTEGER_MIN_VALUE, 0, is the one general lower bound
    /// declared. For example, the hour limit runs up to 23 and the minute limit up to 59.
    /// </summary>
    public class Constant
    {
        public const int INTEGER_MIN_VALUE = 0;
        public const int AUTOONHR_MAX_VALUE = 23;
        public const int AUTOONMN_MAX_VALUE = 59;
        public const int IRST_MAX_VALUE = 999;
        public const int PEAKSHIFTTHRESHOLD_MIN_VALUE = 15;
        public const int PEAKSHIFTTHRESHOLD_MAX_VALUE = 100;
        public const int AUTOWAKE_MAX_VALUE = 254;
        public const int FANSPEED_MAX_VALUE = 100;
        public const int BRIGHTNESS_MAX_VALUE = 15;
        public const int ASSET_MAX_LENGTH = 64;
        public const int PROPOWNERTAG_MAX_LENGTH = 80;
        public const int IGNITIONSWITCHONOFFDELAY_MAX_VALUE = 21600;
        public const int IGNITIONSWITCHDEBOUNCECYCLE_MIN_VALUE = 50;
        public const int IGNITIONSWITCHDEBOUNCECYCLE_MAX_VALUE = 5000;
        
        /// <summary>
        /// Some constant names do not match their text, so search by value: fanspeedctrllevel holds
        /// "FanSpeedLvl" and autowakeperiod holds "AutoOnPeriod".
        /// </summary>
        public const String asset = "Asset";
        public const String propowntag = "PropOwnTag";
        public const String autoonhr = "AutoOnHr";
        public const String autoonmn = "AutoOnMn";
        public const String irsttimer = "IrstTimer";
        public const String peakshiftbatterythreshold = "PeakShiftBatteryThreshold";
        public const String fanspeedctrllevel = "FanSpeedLvl";
        public const String fanspdautolvloncpuzone = "FanSpdAutoLvlonCpuZone";
        public const String fanspdautolvlonpciezone = "FanSpdAutoLvlonPcieZone";
        public const String fanspdautolvlonpsuzone = "FanSpdAutoLvlonPsuZone";
        public const String fanspdautolvloncpumemzone = "FanSpdAutoLvlonCpuMemZone";
        public const String fanspdautolvlonupperpciezone = "FanSpdAutoLvlonUpperPcieZone";
        public const String fanspdautolvlonflexbayzone = "FanSpdAutoLvlonFlexBayZone";
        public const String ignitionswitchondelay = "IgnitionSwitchOnDelay";
        public const String ignitionswitchoffdelay = "IgnitionSwitchOffDelay";
        public const String ignitionswitchdebouncecycle = "IgnitionSwitchDebounceCycle";
        public const String brightnessbattery = "BrightnessBattery";
        public const String brightnessac = "BrightnessAc";
        public const String autowakeperiod = "AutoOnPeriod";
        public const String setuppwd = "SetupPwd";
        public const String syspwd = "SysPwd";
        public const String strongpassword = "StrongPassword";
        public const String enabledStr = "Enabled";
        public const String disaledStr = "Disabled";
        public const String passwordconfiguration = "PasswordConfiguration";
        /// <summary>
        /// Unlike the setting names around it, this value is written in upper case with
        /// underscores.
        /// </summary>
        public const String pwdtype = "CCTK_PASSWORD_REPLICATE";
        public const String bootorder = "BootOrder";
        public const String connprofileval = "ConnectionProfile";
        public const String cloudprofileval = "CloudAppProfile";
        public const String fotaprofileval = "FotaProfile";


        public const String csosprofileval = "CsosProfile";
        public const String httpprofileval = "HttpBootProfile";
        public const String abival = "BIOSAuthenticationManagement";

        /// <summary>
        /// Holds a file name with an .xml extension rather than a setting name.
        /// </summary>
        public const String abioutval = "ABI_Payload.xml";
    }
}
