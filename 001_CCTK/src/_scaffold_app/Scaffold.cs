// Scaffold of the app helper (issue 5): members of other parts (business layer, views) that the
// app part calls, so that it compiles before those parts land. The lead deletes this folder.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;
using Torritix.CCTK.BusinessLogic;

namespace Torritix.CCTK.BusinessLogic
{
    public partial class CCCTKOperations
    {
        public const string cooling_device_str = "COOLINGDEVICE";
        public static Dictionary<string, global::CCTK.DataClasses.Option> CacheOfRecommendedOptions = new Dictionary<string, global::CCTK.DataClasses.Option>();
        public static bool isWMIACPISupport, isDllAvailable, IsSystemPwdRequired, IsPasswordAdded, IsInitialized, isTorritixDebrandedSystem;
        public static string UserDataPath, CctkExePath, SavedPwdRulesVal, capfilename, CctkBuildVersion, CurrentSystemName, CurrentSystemServiceTag, CurrentBiosVer;
        public static Mutex xmlloadlock;
        public static void Initialize() { throw new NotImplementedException(); }
        public static global::CCTK.DataClasses.ConfigInfo LoadGenericViewData() { throw new NotImplementedException(); }
        public static global::CCTK.DataClasses.ConfigInfo LoadHostViewData() { throw new NotImplementedException(); }
        public static List<global::CCTK.DataClasses.Option> LoadWizardPreviewData() { throw new NotImplementedException(); }
        public static global::CCTK.DataClasses.Option FindHostOption(string optionId) { throw new NotImplementedException(); }
        public static string LookupDeviceShortForm(string devType) { throw new NotImplementedException(); }
        public static STATUS ExportINI(string sPath, global::CCTK.DataClasses.ConfigInfo config, string strpassword1, string strpassword2, string strpassword3, string passphrase, string EncType, bool bExportexe, string sExePath, SelectFileViewModes ViewMode, bool IsPasswordAdded) { throw new NotImplementedException(); }
    }
}

namespace CCTK.DataClasses
{
    public class Option : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public string OptionId { get; set; }
        public string OptionName { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public string InitialValue { get; set; }
        public string ValuetoSet { get; set; }
        public bool ShouldBeExported { get; set; }
        public bool IsValidateEnabled { get; set; }
        public bool Masked { get; set; }
        public StatusOptions Status { get; set; }
        public PossibleValueCollection PossibleValues { get; set; }
        public STATUS ValidateOption() { throw new NotImplementedException(); }
        public Option Clone() { throw new NotImplementedException(); }
    }

    public class BootOrder : INotifyPropertyChanged
    {
        public BootOrder(BootOrderType bootorderType) { throw new NotImplementedException(); }
        public event PropertyChangedEventHandler PropertyChanged;
        public BootOrderType BtorderType { get; set; }
        public string Sequence { get; set; }
        public string DevType { get; set; }
        public string DevNumber { get; set; }
        public string Shortform { get; set; }
        public string Description { get; set; }
        public bool Status { get; set; }
        public bool IsDeviceReadOnly { get; set; }
        public PossibleValue PossibleValueToSet { get; set; }
        public PossibleValueCollection PossibleDeviceTypes { get; set; }
        public BootOrder Clone() { throw new NotImplementedException(); }
    }

    public class ConfigInfo
    {
        public List<Option> OptionList { get; set; }
        public BootInfo BootConfig { get; set; }
        public AsmInfo asmConfig { get; set; }
        public BatteryInfo batConfig { get; set; }
        public PeakShiftInfo peakshiftConfig { get; set; }
    }

    public class BootInfo
    {
        public BootOrderType BootConfigType { get; set; }
        public BootOrderType ActiveBootType { get; set; }
        public ModeType LegacyBootSupport { get; set; }
        public List<BootOrder> BootOrderUefiList { get; set; }
        public List<BootOrder> BootOrderLegacyList { get; set; }
    }

    public class AsmInfo
    {
        public List<ASM> asmList { get; set; }
    }

    public class BatteryInfo
    {
        public List<AdvBatChrgCfg> batlist { get; set; }
        public bool advbatteryType { get; set; }
    }

    public class PeakShiftInfo
    {
        public List<PeakShiftConfig> peakshiftlist { get; set; }
        public bool peakshiftType { get; set; }
    }
}

namespace CCTK.Views.PopupContent
{
    public class asm : UserControl
    {
        public static string ViewMode { get; set; }
    }

    public class BootOrderView : UserControl
    {
    }

    public class AdvBatteryView : UserControl
    {
    }

    public class PeakshiftView : UserControl
    {
    }

    public class ViewCurrentSettings : UserControl
    {
    }

    public class Warning : UserControl
    {
        public Warning(DialogBox dialogBox, string exportType) { throw new NotImplementedException(); }
        public string DialogResultString { get; set; }
        public string EncType { get; set; }
        public string setuppwd { get; set; }
    }

    public class ScePassword : UserControl
    {
        public ScePassword(DialogBox dialogBox) { throw new NotImplementedException(); }
        public SecureString GetPassword(string type) { throw new NotImplementedException(); }
    }

    public class SetupPassword : UserControl
    {
        public SetupPassword(DialogBox dialogBox, string pwdInfoResource) { throw new NotImplementedException(); }
        public SetupPassword(DialogBox dialogBox, string pwdInfoResource, string pwdValue, string pwdtype) { throw new NotImplementedException(); }
        public SecureString GetPassword() { throw new NotImplementedException(); }
    }
}

namespace CCTK.NewViews
{
    public class SavedPackage : UserControl
    {
        public static readonly DependencyProperty ChoiceProperty = DependencyProperty.Register("Choice", typeof(SelectFileViewModes), typeof(SavedPackage));

        public SelectFileViewModes Choice
        {
            get { return (SelectFileViewModes)GetValue(ChoiceProperty); }
            set { SetValue(ChoiceProperty, value); }
        }
    }
}

namespace CCTK.NewViews.Popup
{
    public class About : Window
    {
    }

    public class SettingsView : Window
    {
    }
}
