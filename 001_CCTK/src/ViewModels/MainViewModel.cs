using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Data;
using CCTK.Converters;
using CCTK.DataClasses;
using CCTK.Views.PopupContent;
using ControlLibrary.Controls.Dialog;
using ControlLibrary.MVVM;
using Torritix.CCTK.BusinessLogic;

namespace CCTK.ViewModels
{
    /// <summary>
    /// The view model every package screen shares: the option rows of the grid, the sub-view-models
    /// of the popup editors, the mode shown and the edit, validate and export jobs.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region "Do not show this again" flags

        /// <summary>
        /// Set by App when the user ticks "do not show this again" on the alert with that id
        /// (1 peak shift, 2 advanced battery charge, 4 password rules, 5 strong password).
        /// </summary>
        public static bool peakshiftcfgdialog = false;
        public static bool advbatterychgdialog = false;
        public static bool stongpwddialog = false;
        public static bool pwdcfgdialog = false;

        #endregion

        #region Fields

        private const string ProfilesFolder = "TorritixRecommendedProfiles";
        private const string ProfileExtension = "*.cctk";
        private const string IniSection = "[cctk]";

        private SelectFileViewModes _viewMode = SelectFileViewModes.VIEWNOTSET;
        private bool _isDataModified;
        private bool _isInEditMode;
        private bool _isInValidateMode;
        private string _searchString;
        private int _lastSearchIndex = -1;
        private Dictionary<string, object> _selectedProfiles = new Dictionary<string, object>();
        private Dictionary<string, object> _cctkIniCollection = new Dictionary<string, object>();

        /// <summary>
        /// The popup open right now, set before ShowDialog and cleared after it.
        /// </summary>
        public DialogBox CurrentOpenedDialog;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the collections once; they are never replaced, because the views subscribe to
        /// them in their constructors. It does not need CCCTKOperations to be initialised.
        /// </summary>
        public MainViewModel()
        {
            OptionsCollectionInView = new ObservableCollection<Option>();
            OptionsCollectionInView.CollectionChanged += OptionsCollectionInView_CollectionChanged;

            BootOrderViewModel = new BootOrderViewModel();
            // The boot order handler of "IsInEditMode" walks both lists, so they exist from the start.
            BootOrderViewModel.LegacyBootOrder = new List<BootOrder>();
            BootOrderViewModel.UefiBootOrder = new List<BootOrder>();
            ABIViewModel = new ABIViewModel();
            ASMViewModel = new ASMViewModel();
            BatteryView = new AdvBatteryViewModel();
            peakshiftviewmodel = new PeakShiftViewModel();

            InitProfiles();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Dims the main window while a popup is open; set by the window once it has loaded.
        /// </summary>
        public Torritix.Clarity.Controls.Torritix_Window mainWindow { get; set; }

        /// <summary>
        /// The rows of the grid, shared by every tab.
        /// </summary>
        public ObservableCollection<Option> OptionsCollectionInView { get; private set; }

        public BootOrderViewModel BootOrderViewModel { get; private set; }
        public ABIViewModel ABIViewModel { get; private set; }
        public ASMViewModel ASMViewModel { get; private set; }
        public AdvBatteryViewModel BatteryView { get; private set; }
        public PeakShiftViewModel peakshiftviewmodel { get; private set; }

        /// <summary>
        /// The mode shown; it picks the per-mode caches and the validation style.
        /// </summary>
        public SelectFileViewModes ViewMode
        {
            get { return _viewMode; }
            set
            {
                _viewMode = value;
                OnPropertyChanged("ViewMode");
            }
        }

        /// <summary>
        /// True once the user has changed values since the last load or export.
        /// </summary>
        public bool IsDataModified
        {
            get { return _isDataModified; }
            set
            {
                _isDataModified = value;
                OnPropertyChanged("IsDataModified");
            }
        }

        /// <summary>
        /// Grid edit mode. Raising it also runs the "IsInEditMode" handlers of the sub-view-models.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                _isInEditMode = value;
                OnPropertyChanged("IsInEditMode");
            }
        }

        /// <summary>
        /// Turning it on validates every row against this system; turning it off clears the results.
        /// </summary>
        public bool IsInValidateMode
        {
            get { return _isInValidateMode; }
            set
            {
                if (_isInValidateMode == value)
                    return;
                _isInValidateMode = value;
                if (value)
                    ValidateOptions();
                else
                    ResetValidateOptions();
                OnPropertyChanged("IsInValidateMode");
            }
        }

        /// <summary>
        /// While true, option changes are the program's own and not the user's.
        /// </summary>
        public bool IsChangeInternallyTriggered { get; set; }

        /// <summary>
        /// True while the multi-platform XML files load.
        /// </summary>
        public bool IsMultiPlatformTriggered { get; set; }

        /// <summary>
        /// Whether the BIOS utility can read this machine.
        /// </summary>
        public bool IsTorritixSystem
        {
            get { return CCCTKOperations.isWMIACPISupport && CCCTKOperations.isDllAvailable; }
        }

        /// <summary>
        /// Set by the older screens: wizard or manual package.
        /// </summary>
        public bool IsInWizardView { get; set; }

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                _searchString = value;
                _lastSearchIndex = -1;
                OnPropertyChanged("SearchString");
            }
        }

        /// <summary>
        /// The recommended profiles chosen: name to .cctk path.
        /// </summary>
        public Dictionary<string, object> SelectedProfiles
        {
            get { return _selectedProfiles; }
            set
            {
                _selectedProfiles = value ?? new Dictionary<string, object>();
                OnPropertyChanged("SelectedProfiles");
            }
        }

        /// <summary>
        /// Every recommended profile shipped: name to .cctk path; filled by InitProfiles.
        /// </summary>
        public Dictionary<string, object> CctkIniCollection
        {
            get { return _cctkIniCollection; }
            set
            {
                _cctkIniCollection = value;
                OnPropertyChanged("CctkIniCollection");
            }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Loads a mode that reads no file (GENERIC, HOST).
        /// </summary>
        public void DisplayData(SelectFileViewModes mode)
        {
            DisplayData(mode, new List<string>());
        }

        /// <summary>
        /// Loads a mode from one file.
        /// </summary>
        public void DisplayData(SelectFileViewModes mode, string file)
        {
            DisplayData(mode, new List<string> { file });
        }

        /// <summary>
        /// Loads the data of a mode into the grid and the sub-view-models: GENERIC every option the
        /// program knows, HOST this PC's values, SAVED the [cctk] settings of the files over the
        /// generic set, RECOMMENDED the settings of the chosen profiles. It reads the files before it
        /// returns, so the caller may delete them right after.
        /// </summary>
        public void DisplayData(SelectFileViewModes mode, List<string> files)
        {
            ViewMode = mode;
            IsChangeInternallyTriggered = true;
            try
            {
                ConfigInfo config;
                switch (mode)
                {
                    case SelectFileViewModes.GENERIC:
                        config = CCCTKOperations.LoadGenericViewData();
                        break;
                    case SelectFileViewModes.HOST:
                        config = CCCTKOperations.LoadHostViewData();
                        break;
                    case SelectFileViewModes.SAVED:
                        config = LoadSavedData(files);
                        break;
                    case SelectFileViewModes.RECOMMENDED:
                        config = LoadRecommendedData(files);
                        break;
                    default:
                        return;
                }
                // Only this PC's data says whether legacy boot is supported; a package for any PC
                // may hold both boot lists.
                if (mode != SelectFileViewModes.HOST)
                    config.BootConfig.LegacyBootSupport = ModeType.Enabled;

                OptionsCollectionInView.Clear();
                _lastSearchIndex = -1;
                foreach (Option option in config.OptionList)
                {
                    OptionsCollectionInView.Add(option);
                }
                FillSubViewModels(config);

                // Recommended rows show their status as soon as they load.
                if (mode == SelectFileViewModes.RECOMMENDED)
                {
                    foreach (Option option in OptionsCollectionInView)
                    {
                        option.ValidateOption();
                    }
                }
            }
            finally
            {
                IsChangeInternallyTriggered = false;
            }
            IsDataModified = false;
        }

        /// <summary>
        /// The generic option set with the values of the files' [cctk] section; each value found is
        /// both the previous value and the value to set, and is marked for export. The settings the
        /// export writes over several lines go back to the popup editors' view models, the profile
        /// XMLs beside the opened package and the passwords of the ABI popup to the SAVED values of
        /// their popups.
        /// </summary>
        private ConfigInfo LoadSavedData(List<string> files)
        {
            ConfigInfo config = CCCTKOperations.LoadGenericViewData();
            List<KeyValuePair<string, string>> settings = ReadIniSettings(files);
            foreach (IGrouping<string, string> setting in settings.GroupBy(s => s.Key, s => s.Value, StringComparer.OrdinalIgnoreCase))
            {
                Option option = config.OptionList.FirstOrDefault(o => string.Equals(o.OptionName, setting.Key, StringComparison.OrdinalIgnoreCase));
                string value = option == null ? null : ReadSavedSetting(setting.Key, setting.ToList(), config);
                if (value != null)
                {
                    option.InitialValue = value;
                    option.ValuetoSet = value;
                    option.ShouldBeExported = true;
                }
            }

            CCCTKOperations.LoadSavedProfiles(Path.GetDirectoryName(App.LastSelectedFilePath));

            // The ABI popup's passwords go out as SetupPwd, SysPwd and HddPwd and come back as the
            // SAVED ABI value. SysPwd and HddPwd come from nowhere else: with them the ABI row takes
            // the value the popup gives it when it adds passwords, and the export writes them again.
            Func<string, string> saved = key => settings.Where(s => string.Equals(s.Key, key, StringComparison.OrdinalIgnoreCase)).Select(s => s.Value).FirstOrDefault() ?? string.Empty;
            CCCTKOperations.SavedAbiVal = "False;" + saved("SetupPwd") + ";" + saved("SysPwd") + ";" + saved("HddPwd");
            Option abi = config.OptionList.FirstOrDefault(o => o.OptionName == "BIOSAuthenticationManagement");
            if (abi != null && (saved("SysPwd").Length > 0 || saved("HddPwd").Length > 0))
            {
                CCCTKOperations.IsPasswordAdded = true;
                abi.InitialValue = CCCTKOperations.abipayloadfile;
                abi.ValuetoSet = CCCTKOperations.abipayloadfile;
                abi.ShouldBeExported = true;
            }
            return config;
        }

        /// <summary>
        /// The row value of a saved setting, from the lines CCCTKOperations.ExportINI writes for it;
        /// null for a setting written over several lines that is not read back.
        /// </summary>
        private static string ReadSavedSetting(string key, List<string> values, ConfigInfo config)
        {
            switch (key.ToUpperInvariant())
            {
                case "BOOTORDER":
                    // "activebootlist,uefi", then "uefi,+hdd.1,-nic" and "legacy,…": each device
                    // enabled (+) or not (-), its type token and number.
                    foreach (string[] parts in values.Select(v => v.Split(',')))
                    {
                        BootOrderType listType = parts[parts.Length - 1] == "legacy" || parts[0] == "legacy" ? BootOrderType.LEGACY : BootOrderType.UEFI;
                        if (parts[0] == "activebootlist")
                        {
                            config.BootConfig.ActiveBootType = listType;
                            continue;
                        }
                        List<BootOrder> list = listType == BootOrderType.LEGACY ? config.BootConfig.BootOrderLegacyList : config.BootConfig.BootOrderUefiList;
                        foreach (string device in parts.Skip(1).Where(d => d.Length > 1))
                        {
                            string[] token = device.Substring(1).Split('.');
                            BootOrder entry = new BootOrder(listType);
                            entry.Sequence = (list.Count + 1).ToString();
                            entry.DevNumber = token.Length > 1 ? token[1] : "0";
                            entry.DevType = entry.PossibleDeviceTypes.Select(p => p.Value).FirstOrDefault(t => CCCTKOperations.LookupDeviceShortForm(t) == token[0]) ?? token[0];
                            entry.Status = device[0] == '+';
                            list.Add(entry);
                        }
                        config.BootConfig.BootConfigType = listType;
                    }
                    if (config.BootConfig.ActiveBootType != BootOrderType.NOTSET)
                        config.BootConfig.BootConfigType = config.BootConfig.ActiveBootType;
                    return "BootList";
                case "ADVSM":
                    foreach (string probe in values)
                    {
                        // "<type>_<index>:<NCUT>", "CD" standing for the cooling device.
                        int colon = probe.LastIndexOf(':');
                        int underscore = probe.LastIndexOf('_', colon < 0 ? probe.Length - 1 : colon);
                        if (colon < 0 || underscore < 0)
                            continue;
                        string type = probe.Substring(0, underscore);
                        config.asmConfig.asmList.Add(new ASM
                        {
                            Type = type == "CD" ? CCCTKOperations.cooling_device_str : type,
                            Index = probe.Substring(underscore + 1, colon - underscore - 1),
                            NCUT = probe.Substring(colon + 1),
                            Description = string.Empty, Location = string.Empty, Max = string.Empty, Min = string.Empty, CMax = string.Empty
                        });
                    }
                    return "AsmList";
                case "ADVBATTERYCHARGECFG":
                    {
                        // "Enabled,Monday-08:00-10:00,…"
                        string[] parts = values[0].Split(',');
                        config.batConfig.advbatteryType = parts[0] == CCTK_Constants.ENABLED_PLDM;
                        foreach (string[] day in parts.Skip(1).Select(d => d.Split('-')).Where(d => d.Length == 3))
                        {
                            config.batConfig.batlist.Add(new AdvBatChrgCfg { DayName = day[0], BeginingOfDay = day[1], WorkPeriod = day[2] });
                        }
                        return parts[0];
                    }
                case "PEAKSHIFTCFG":
                    {
                        // "Enabled,Monday-09:30-10:30-11:00,…"
                        string[] parts = values[0].Split(',');
                        config.peakshiftConfig.peakshiftType = parts[0] == CCTK_Constants.ENABLED_PLDM;
                        foreach (string[] day in parts.Skip(1).Select(d => d.Split('-')).Where(d => d.Length == 4))
                        {
                            config.peakshiftConfig.peakshiftlist.Add(new PeakShiftConfig { DayName = day[0], Start = day[1], End = day[2], ChargeStart = day[3] });
                        }
                        return parts[0];
                    }
                case "PASSWORDCONFIGURATION":
                    {
                        // "PwdMinLen:8", then "Pwd…Rqd:Enabled|Disabled" for lower, upper, digit and
                        // special characters, back to the popup's "8,1,1,0,0".
                        List<string> rules = values.Select(v => v.Substring(v.IndexOf(':') + 1)).ToList();
                        string rulesValue = string.Join(",", rules.Select((r, i) => i == 0 ? r : (r == CCTK_Constants.ENABLED_PLDM ? "1" : "0")));
                        CCCTKOperations.SavedPwdRulesVal = rulesValue;
                        return rulesValue;
                    }
                case "KEYBOARDBACKLIGHTCOLOR":
                    {
                        // "Enable:Blue,Red", "Active:White", "CustomColor1:255,128,0" and
                        // "CustomColor2:…", back to the popup's numbers "enabled colours,active
                        // colour,custom colour 1,custom colour 2".
                        Func<string, string> part = name => values.Where(v => v.StartsWith(name + ":")).Select(v => v.Substring(name.Length + 1)).FirstOrDefault() ?? string.Empty;
                        List<string> enabled = part("Enable").Split(',').ToList();
                        int active = Array.IndexOf(new[] { KeyboardBackLitColorVal.White, KeyboardBackLitColorVal.Red, KeyboardBackLitColorVal.Green,
                            KeyboardBackLitColorVal.Blue, KeyboardBackLitColorVal.CustomColor1, KeyboardBackLitColorVal.CustomColor2 }, part("Active"));
                        string[] custom1 = part(KeyboardBackLitColorVal.CustomColor1).Split(',');
                        string[] custom2 = part(KeyboardBackLitColorVal.CustomColor2).Split(',');
                        if (active < 0 || custom1.Length != 3 || custom2.Length != 3 || !custom1.Concat(custom2).All(c => byte.TryParse(c, out _)))
                            return null;
                        KeyboardBackLitColorVal enabledColours = new KeyboardBackLitColorVal(enabled.Contains(KeyboardBackLitColorVal.CustomColor2),
                            enabled.Contains(KeyboardBackLitColorVal.CustomColor1), enabled.Contains(KeyboardBackLitColorVal.Blue), enabled.Contains(KeyboardBackLitColorVal.Green),
                            enabled.Contains(KeyboardBackLitColorVal.Red), enabled.Contains(KeyboardBackLitColorVal.White), enabled.Contains(KeyboardBackLitColorVal.None), false);
                        return string.Join(",", enabledColours.innerRepresentation, active,
                            new KeyboardBackLitCustomColor(int.Parse(custom1[0]), int.Parse(custom1[1]), int.Parse(custom1[2])).innerRepresentation,
                            new KeyboardBackLitCustomColor(int.Parse(custom2[0]), int.Parse(custom2[1]), int.Parse(custom2[2])).innerRepresentation);
                    }
                default:
                    return values.Count == 1 ? values[0] : null;
            }
        }

        /// <summary>
        /// Only the settings the chosen profiles name, later profiles overriding earlier ones. The
        /// recommended value is kept as the initial value, so a row the user changes shows Warning.
        /// Each recommendation, with its status on this system, goes to CacheOfRecommendedOptions,
        /// where the rows' validation finds it.
        /// </summary>
        private ConfigInfo LoadRecommendedData(List<string> files)
        {
            ConfigInfo generic = CCCTKOperations.LoadGenericViewData();
            ConfigInfo config = new ConfigInfo();
            foreach (KeyValuePair<string, string> setting in ReadIniSettings(files))
            {
                Option option = generic.OptionList.FirstOrDefault(o => string.Equals(o.OptionName, setting.Key, StringComparison.OrdinalIgnoreCase));
                if (option != null)
                {
                    option.InitialValue = setting.Value;
                    option.ValuetoSet = setting.Value;
                    option.ShouldBeExported = true;
                    if (!config.OptionList.Contains(option))
                        config.OptionList.Add(option);
                }
            }

            CCCTKOperations.CacheOfRecommendedOptions.Clear();
            foreach (Option option in config.OptionList)
            {
                Option recommended = option.Clone();
                recommended.Status = StatusOnThisSystem(option.OptionId, option.ValuetoSet);
                CCCTKOperations.CacheOfRecommendedOptions[option.OptionId] = recommended;
            }
            return config;
        }

        /// <summary>
        /// Good when this PC already has the value, Warning when it would change to it,
        /// InvalidValue when this PC does not offer it, Neutral when this PC does not report the
        /// setting.
        /// </summary>
        private static StatusOptions StatusOnThisSystem(string optionId, string value)
        {
            Option host = CCCTKOperations.FindHostOption(optionId);
            if (host == null)
                return StatusOptions.Neutral;
            if (host.ValuetoSet == value)
                return StatusOptions.Good;
            if (host.PossibleValues.Count > 0 && !host.PossibleValues.Any(p => p.Value == value))
                return StatusOptions.InvalidValue;
            return StatusOptions.Warning;
        }

        /// <summary>
        /// The Name=Value lines of the [cctk] section of each file, in file order. Comment lines
        /// (';') and other sections are skipped.
        /// </summary>
        private static List<KeyValuePair<string, string>> ReadIniSettings(List<string> files)
        {
            List<KeyValuePair<string, string>> settings = new List<KeyValuePair<string, string>>();
            foreach (string file in files)
            {
                bool inSection = false;
                foreach (string rawLine in File.ReadAllLines(file))
                {
                    string line = rawLine.Trim();
                    if (line.StartsWith("["))
                    {
                        inSection = string.Equals(line, IniSection, StringComparison.OrdinalIgnoreCase);
                        continue;
                    }
                    int separator = line.IndexOf('=');
                    if (!inSection || line.StartsWith(";") || separator <= 0)
                        continue;
                    settings.Add(new KeyValuePair<string, string>(line.Substring(0, separator).Trim(), line.Substring(separator + 1).Trim()));
                }
            }
            return settings;
        }

        /// <summary>
        /// Hands the boot order, ASM, battery and peak shift data of a load to their view models.
        /// </summary>
        private void FillSubViewModels(ConfigInfo config)
        {
            BootOrderViewModel.LegacyBootOrder = new List<BootOrder>(config.BootConfig.BootOrderLegacyList);
            BootOrderViewModel.UefiBootOrder = new List<BootOrder>(config.BootConfig.BootOrderUefiList);
            BootOrderViewModel.LegacySupport = config.BootConfig.LegacyBootSupport;
            BootOrderViewModel.BootListType = config.BootConfig.BootConfigType;
            BootOrderViewModel.ActiveBootListType = config.BootConfig.ActiveBootType;
            BootOrderViewModel.BootOrderCollectionInView.Clear();
            List<BootOrder> shownList = BootOrderViewModel.BootListType == BootOrderType.LEGACY ? BootOrderViewModel.LegacyBootOrder : BootOrderViewModel.UefiBootOrder;
            shownList.ForEach(item => BootOrderViewModel.BootOrderCollectionInView.Add(item.Clone()));
            BootOrderViewModel.IsDataModified = false;

            ASMViewModel.asmCollectionInView.Clear();
            config.asmConfig.asmList.ForEach(item => ASMViewModel.asmCollectionInView.Add(item));
            ASMViewModel.IsDataModified = false;

            BatteryView.BatteryCollectionInView.Clear();
            config.batConfig.batlist.ForEach(item => BatteryView.BatteryCollectionInView.Add(item));
            BatteryView.BatteryMode = config.batConfig.advbatteryType;
            BatteryView.IsDataModified = false;

            peakshiftviewmodel.PeakShiftCollectionInView.Clear();
            config.peakshiftConfig.peakshiftlist.ForEach(item => peakshiftviewmodel.PeakShiftCollectionInView.Add(item));
            peakshiftviewmodel.PeakShiftMode = config.peakshiftConfig.peakshiftType;
            peakshiftviewmodel.IsDataModified = false;
        }

        /// <summary>
        /// Fills CctkIniCollection with the .cctk files of the profile folder beside the program,
        /// and drops selected profiles that are gone.
        /// </summary>
        public void InitProfiles()
        {
            Dictionary<string, object> profiles = new Dictionary<string, object>();
            string folder = Path.Combine(App.ExeDirectory, ProfilesFolder);
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, ProfileExtension).OrderBy(f => f))
                {
                    profiles[Path.GetFileNameWithoutExtension(file)] = file;
                }
            }
            CctkIniCollection = profiles;

            foreach (string name in SelectedProfiles.Keys.Where(k => !profiles.ContainsKey(k)).ToList())
            {
                SelectedProfiles.Remove(name);
            }
        }

        /// <summary>
        /// Asks for the BIOS password that reading the BIOS Connect profiles needs. Empty on cancel.
        /// </summary>
        public string PromptPasswordforProfiles()
        {
            DialogBox dialog = NewDialog("L_NewPasswordTitleBiosConnect");
            SetupPassword prompt = new SetupPassword(dialog, CCCTKOperations.IsSystemPwdRequired ? "L_PasswordInfoSystem" : "L_PasswordInfoSetup");
            if (ShowPopup(dialog) != true)
                return string.Empty;
            return PasswordManager.ConvertSecureStringToString(prompt.GetPassword());
        }

        /// <summary>
        /// Older screens: shows this PC's current settings in a popup.
        /// </summary>
        public void LoadWizardPreviewConfiguration()
        {
            IsChangeInternallyTriggered = true;
            try
            {
                OptionsCollectionInView.Clear();
                CCCTKOperations.LoadWizardPreviewData().ForEach(option => OptionsCollectionInView.Add(option));
            }
            finally
            {
                IsChangeInternallyTriggered = false;
            }
            DialogBox dialog = NewDialog("L_ChoiceHostIni");
            dialog.MainContent = new ViewCurrentSettings();
            ShowPopup(dialog);
        }

        #endregion

        #region Grid

        /// <summary>
        /// Validates every row against this system (or the recommended profiles).
        /// </summary>
        private void ValidateOptions()
        {
            IsChangeInternallyTriggered = true;
            try
            {
                foreach (Option option in OptionsCollectionInView)
                {
                    option.IsValidateEnabled = true;
                    option.ValidateOption();
                }
            }
            finally
            {
                IsChangeInternallyTriggered = false;
            }
        }

        /// <summary>
        /// Clears the validation results of every row.
        /// </summary>
        public void ResetValidateOptions()
        {
            foreach (Option option in OptionsCollectionInView)
            {
                option.IsValidateEnabled = false;
                option.Status = StatusOptions.Good;
                foreach (PossibleValue value in option.PossibleValues)
                {
                    value.ShowStatus = false;
                }
            }
        }

        /// <summary>
        /// Moves the grid's current row to the next one whose name, option or description holds
        /// SearchString; restart begins at the top. False when no row after the last match matches.
        /// </summary>
        public bool NextSearchItem(bool restart = false)
        {
            if (string.IsNullOrEmpty(SearchString))
                return true;

            ICollectionView view = CollectionViewSource.GetDefaultView(OptionsCollectionInView);
            List<Option> rows = view.Cast<Option>().ToList();
            for (int index = restart ? 0 : _lastSearchIndex + 1; index < rows.Count; index++)
            {
                Option option = rows[index];
                if (Contains(option.Name, SearchString) || Contains(option.OptionName, SearchString) || Contains(option.Description, SearchString))
                {
                    _lastSearchIndex = index;
                    view.MoveCurrentTo(option);
                    return true;
                }
            }
            return false;
        }

        private static bool Contains(string text, string part)
        {
            return text != null && text.IndexOf(part, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Marks every row for export; rows with no value refuse it.
        /// </summary>
        public void SelectAll()
        {
            SetAllExported(true);
        }

        /// <summary>
        /// Unmarks every row for export.
        /// </summary>
        public void DeselectAll()
        {
            SetAllExported(false);
        }

        private void SetAllExported(bool export)
        {
            IsChangeInternallyTriggered = true;
            try
            {
                foreach (Option option in OptionsCollectionInView)
                {
                    option.ShouldBeExported = export;
                }
            }
            finally
            {
                IsChangeInternallyTriggered = false;
            }
            IsDataModified = true;
        }

        private void OptionsCollectionInView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Option option in e.NewItems)
                {
                    option.PropertyChanged += Option_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// A value or export change the program did not make itself is the user's edit.
        /// </summary>
        private void Option_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "ValuetoSet" || e.PropertyName == "ShouldBeExported")
                && !IsChangeInternallyTriggered && !IsMultiPlatformTriggered)
            {
                IsDataModified = true;
            }
        }

        #endregion

        #region Popup editors

        /// <summary>
        /// Opens the advanced system management editor.
        /// </summary>
        public void EditASM()
        {
            EditInPopup("L_ASM_Header", new asm());
        }

        /// <summary>
        /// Opens the boot order editor.
        /// </summary>
        public void EditBootOrder()
        {
            EditInPopup("L_BootOrder_Header", new BootOrderView());
        }

        /// <summary>
        /// Opens the advanced battery charge editor. Its Enabled box edits BatteryMode directly, so
        /// an editor closed without Save puts the mode back.
        /// </summary>
        public void EditAdvbatcfg()
        {
            bool batteryMode = BatteryView.BatteryMode;
            if (!EditInPopup("L_Advbattchrgmode_Header", new AdvBatteryView()))
                BatteryView.BatteryMode = batteryMode;
        }

        /// <summary>
        /// Opens the peak shift editor; as with the battery editor, only Save keeps a changed mode.
        /// </summary>
        public void EditPeakshiftcfg()
        {
            bool peakShiftMode = peakshiftviewmodel.PeakShiftMode;
            if (!EditInPopup("L_PeakShift_Header", new PeakshiftView()))
                peakshiftviewmodel.PeakShiftMode = peakShiftMode;
        }

        /// <summary>
        /// The editor commits to or reverts its own view model; a saved editor counts as a change.
        /// Returns true when the editor was saved.
        /// </summary>
        private bool EditInPopup(string titleKey, object editor)
        {
            DialogBox dialog = NewDialog(titleKey);
            dialog.MainContent = editor;
            if (ShowPopup(dialog) != true)
                return false;
            IsDataModified = true;
            return true;
        }

        /// <summary>
        /// Older screens: asks for a new BIOS password and puts it into the row.
        /// </summary>
        public void EditPassword(Option option)
        {
            DialogBox dialog = NewDialog("L_PasswordTitle");
            string infoKey = option.OptionName.IndexOf("Sys", StringComparison.OrdinalIgnoreCase) >= 0 ? "L_PasswordInfoSystem" : "L_PasswordInfoSetup";
            SetupPassword editor = new SetupPassword(dialog, infoKey, option.ValuetoSet, option.OptionName);
            if (ShowPopup(dialog) == true)
            {
                option.ValuetoSet = PasswordManager.ConvertSecureStringToString(editor.GetPassword());
                option.ShouldBeExported = true;
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Exports the marked rows as a configuration file: the encryption choice, the file, then
        /// CCCTKOperations.ExportINI (which also writes the history entry).
        /// </summary>
        public void ExportIniConfigFile(string sourceTitle)
        {
            ConfigInfo config = BuildConfigInfo();
            if (config == null)
                return;

            DialogBox dialog = NewDialog("L_ButtonExportIni");
            Warning encryption = new Warning(dialog, "iniexport");
            if (ShowPopup(dialog) != true || encryption.DialogResultString != "CONTINUE")
                return;

            string path = ShowFileSaveDialog(SaveFileType.ConfigurationFile);
            if (string.IsNullOrEmpty(path))
                return;

            // ExportINI writes into the lines the file already holds; the user has agreed to
            // replace it.
            File.Delete(path);
            CCCTKOperations.ExportINI(path, config, string.Empty, string.Empty, string.Empty, PassphraseFor(encryption), encryption.EncType, false, null, ViewMode, CCCTKOperations.IsPasswordAdded);
            IsDataModified = false;
        }

        /// <summary>
        /// Exports the marked rows as a self-contained executable: the utility copied to the chosen
        /// path with the "&lt;name&gt;.sh.ini" ExportINI writes beside it.
        /// </summary>
        public void ExportSelfContainedExecutable(string sourceTitle)
        {
            ConfigInfo config = BuildConfigInfo();
            if (config == null)
                return;

            DialogBox dialog = NewDialog("L_NewPasswordTitleSCE");
            ScePassword passwords = new ScePassword(dialog);
            if (ShowPopup(dialog) != true)
                return;
            CCCTKOperations.abienable = passwords.abienable;

            string passphrase = PasswordManager.ConvertSecureStringToString(passwords.GetPassword("passphrase"));
            string encType = "EncWithPassphrase";
            if (string.IsNullOrEmpty(passphrase))
            {
                DialogBox warningDialog = NewDialog("L_ButtonExportExe");
                Warning encryption = new Warning(warningDialog, "sceexport");
                if (ShowPopup(warningDialog) != true || encryption.DialogResultString != "CONTINUE")
                    return;
                encType = encryption.EncType;
                passphrase = PassphraseFor(encryption);
            }

            string exePath = ShowFileSaveDialog(SaveFileType.SelfContainedExecutable);
            if (string.IsNullOrEmpty(exePath))
                return;

            string iniPath = Path.Combine(CCCTKOperations.UserDataPath, Path.GetFileNameWithoutExtension(exePath) + ".ini");
            string packageIni = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(exePath)), Path.GetFileNameWithoutExtension(exePath) + ".sh.ini");
            // ExportINI does not overwrite the package INI; the user has agreed to replace it.
            File.Delete(packageIni);
            try
            {
                CCCTKOperations.ExportINI(iniPath, config, PasswordManager.ConvertSecureStringToString(passwords.GetPassword("setup")), PasswordManager.ConvertSecureStringToString(passwords.GetPassword("system")),
                    PasswordManager.ConvertSecureStringToString(passwords.GetPassword("hdd")), passphrase, encType, true, exePath, ViewMode, CCCTKOperations.IsPasswordAdded);
            }
            finally
            {
                File.Delete(iniPath);
            }
            File.Copy(CCCTKOperations.CctkExePath, exePath, true);
            HistoryViewModel.WriteToLog(App.rm.GetString("L_LogExportSCE", CultureInfo.GetCultureInfo("en")), exePath);
            IsDataModified = false;
        }

        /// <summary>
        /// Writes a text report of the marked rows, titled with the source shown, and logs it.
        /// </summary>
        public void ExportReport(string sourceTitle)
        {
            ConfigInfo config = BuildConfigInfo();
            if (config == null)
                return;

            string path = ShowFileSaveDialog(SaveFileType.Report);
            if (string.IsNullOrEmpty(path))
                return;

            StringBuilder report = new StringBuilder();
            report.AppendLine(sourceTitle);
            report.AppendLine(DateTime.Now.ToString(HistoryEntry.dateformat, CultureInfo.InvariantCulture));
            report.AppendLine();
            report.AppendLine(string.Join("\t", App.rm.GetString("L_Category"), App.rm.GetString("L_Name"), App.rm.GetString("L_CommandLineOptions"), App.rm.GetString("L_ValuetoSet")));
            foreach (Option option in config.OptionList.Where(o => o.ShouldBeExported))
            {
                string value = option.Masked ? new string('*', 8) : option.ValuetoSet;
                report.AppendLine(string.Join("\t", option.Category, option.Name, option.OptionName, value));
            }
            File.WriteAllText(path, report.ToString(), Encoding.UTF8);
            HistoryViewModel.WriteToLog(App.rm.GetString("L_LogExportReport", CultureInfo.GetCultureInfo("en")), path);
        }

        /// <summary>
        /// The grid's rows and the popup editors' data as one configuration; null, after telling the
        /// user, when no row is marked for export.
        /// </summary>
        private ConfigInfo BuildConfigInfo()
        {
            if (!OptionsCollectionInView.Any(o => o.ShouldBeExported))
            {
                App.Instance.ShowWindowAlert("L_NoChanges");
                return null;
            }

            ConfigInfo config = new ConfigInfo();
            config.OptionList.AddRange(OptionsCollectionInView);
            config.BootConfig.BootConfigType = BootOrderViewModel.BootListType;
            config.BootConfig.ActiveBootType = BootOrderViewModel.ActiveBootListType;
            config.BootConfig.LegacyBootSupport = BootOrderViewModel.LegacySupport;
            config.BootConfig.BootOrderLegacyList.AddRange(BootOrderViewModel.LegacyBootOrder);
            config.BootConfig.BootOrderUefiList.AddRange(BootOrderViewModel.UefiBootOrder);
            config.asmConfig.asmList.AddRange(ASMViewModel.asmCollectionInView);
            config.batConfig.batlist.AddRange(BatteryView.BatteryCollectionInView);
            config.batConfig.advbatteryType = BatteryView.BatteryMode;
            config.peakshiftConfig.peakshiftlist.AddRange(peakshiftviewmodel.PeakShiftCollectionInView);
            config.peakshiftConfig.peakshiftType = peakshiftviewmodel.PeakShiftMode;
            return config;
        }

        /// <summary>
        /// The passphrase typed in the encryption choice, when that choice uses one.
        /// </summary>
        private static string PassphraseFor(Warning encryption)
        {
            return encryption.EncType == "EncWithPassphrase" ? encryption.setuppwd : string.Empty;
        }

        /// <summary>
        /// Asks where to save a file of the given kind; empty when the user cancels or declines to
        /// replace an existing file.
        /// </summary>
        private static string ShowFileSaveDialog(SaveFileType fileType)
        {
            string filterKey;
            string extensionKey;
            switch (fileType)
            {
                case SaveFileType.SelfContainedExecutable:
                    filterKey = "L_SceFilesFilter";
                    extensionKey = "L_SceFilesDefautExtension";
                    break;
                case SaveFileType.Report:
                    filterKey = "L_ReportFilesFilter";
                    extensionKey = "L_ReportFilesDefautExtension";
                    break;
                default:
                    filterKey = "L_ConfigurationFilesFilter";
                    extensionKey = "L_ConfigurationFilesDefautExtension";
                    break;
            }

            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = App.rm.GetString(filterKey),
                DefaultExt = App.rm.GetString(extensionKey),
                AddExtension = true,
                OverwritePrompt = false
            };
            if (dialog.ShowDialog() != true)
                return string.Empty;
            if (File.Exists(dialog.FileName)
                && App.Instance.ShowWindowAlert("L_ReplaceFile", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                return string.Empty;
            return dialog.FileName;
        }

        #endregion

        #region Dialog plumbing

        /// <summary>
        /// A popup dialog in the style the package screen uses for its editors.
        /// </summary>
        private static DialogBox NewDialog(string titleKey)
        {
            return new DialogBox
            {
                Title = App.rm.GetString(titleKey),
                Type = DialogTypes.Input_Dialogue,
                EnableDoNotShowThisAgain = false,
                IconType = IconType.MessageBox,
                BackgroundColor = "#ffffff",
                ForegroundColor = "#888888",
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
        }

        /// <summary>
        /// Shows a popup modally over the shaded main window.
        /// </summary>
        private bool? ShowPopup(DialogBox dialog)
        {
            mainWindow?.ShadeDown();
            CurrentOpenedDialog = dialog;
            try
            {
                return dialog.ShowDialog();
            }
            finally
            {
                CurrentOpenedDialog = null;
                mainWindow?.ShadeUp();
            }
        }

        #endregion
    }
}
