/*
 * Models one configurable setting for data binding: its identity, type string, current and initial
 * values, allowed values and validation status. The ValuetoSet setter is the hub. It filters user
 * input, substitutes profile values kept in BusinessLogic.CCCTKOperations, keeps
 * PossibleValueToSet in step and raises ValuetoSet. Its handling in OnPropertyChanged marks the
 * option selected and exportable and, for StrongPassword, rewrites the PasswordConfiguration
 * option. Behaviour depends on shared flags in App.Instance.MainViewModel, chiefly
 * IsChangeInternallyTriggered and IsMultiPlatformTriggered, which switch off alerts, validation
 * and those side effects while set. ValidateOption grades the value against the recommended or
 * host option depending on ViewMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using BusinessLogic = Torritix.CCTK.BusinessLogic;

namespace CCTK.DataClasses
{
    /// <summary>
    /// Implements IComparable so option lists can be sorted by category. Every notifying setter
    /// funnels through the OnPropertyChanged override below, which adds side effects for ValuetoSet
    /// notifications.
    /// </summary>
    public class Option : INotifyPropertyChanged, IComparable
    {
        /// <summary>
        /// Property Changed event handler to interact with the UI
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #region Private members to hold data values

        private bool _dynamic_attribute = false;
        private bool _masked = false;
        private bool _isSelected = false;
        /// <summary>
        /// ValuetoSet changes this field directly, bypassing the checks and alert in the
        /// ShouldBeExported setter.
        /// </summary>
        private bool _shouldBeExported = false;
        private bool _isValidateEnabled = false;
        private string _category = string.Empty;
        private string _optionid = string.Empty;
        private string _type = string.Empty;
        private string _name = string.Empty;
        private string _min_value = string.Empty;
        private string _max_value = string.Empty;
        private string _alias = string.Empty;
        private string _option = string.Empty;
        private string _commandLine = string.Empty;
        private string _description = string.Empty;
        private string _descriptionLong = string.Empty;
        private string _descriptionShort = string.Empty;
        private string _initialvalue = string.Empty;
        private string _valuetoset = string.Empty;
        /// <summary>
        /// Validation result shown for the option; it stays Good until ValidateOption assigns
        /// another value.
        /// </summary>
        private StatusOptions _status = StatusOptions.Good;
        /// <summary>
        /// Current selection from PossibleValues. ValuetoSet may overwrite it with null when no
        /// entry matches the new value.
        /// </summary>
        private PossibleValue _possibleValueToSet = new PossibleValue();
        private PossibleValueCollection _possibleValues = new PossibleValueCollection();
        /// <summary>
        /// The copy constructor clones this list alongside _possibleValues, and collapses both to a
        /// single entry for read-only types.
        /// </summary>
        private PossibleValueCollection _possibleValuesOldNames = new PossibleValueCollection();
        private System.Resources.ResourceManager rm = CCTK.Properties.Resources.ResourceManager;
        /// <summary>
        /// Supplies the localized L_NotSpecified text; each lookup in this class falls back to the
        /// literal Not Specified when the resource is missing.
        /// </summary>
        private System.Resources.ResourceManager controllib_rm = ControlLibrary.Properties.Resources.ResourceManager;
        // Automation IDs identify the option's elements for UI automation
        private string _automationApplySettingsId = string.Empty;
        private string _automationDescriptionId = string.Empty;
        private string _automationCategoryId = string.Empty;
        private string _automationNameId = string.Empty;
        private string _automationValueToSetId = string.Empty;
        private string _automationInitialValueId = string.Empty;
        #endregion

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// 
        public Option()
        {
        }
        /// <summary>
        /// Builds a copy by cloning every PossibleValue, so the copy shares no entries with the
        /// source, then assigns the remaining fields through the public setters. Because those
        /// setters run their usual logic, assignment order matters. Status, IsSelected,
        /// IsValidateEnabled and AutomationInitialValueId are not copied from the source.
        /// </summary>
        public Option(Option source)
        {
            if (source._possibleValues != null)
            {
                foreach (var pv in source._possibleValues)
                {
                    this.PossibleValues.Add(pv.Clone());
                }
            }

            if (source._possibleValuesOldNames != null)
            {
                foreach (var pv in source._possibleValuesOldNames)
                {
                    this.PossibleValuesOldNames.Add(pv.Clone());
                }
            }

            // Set first so the ValuetoSet assignment below reaches the branches keyed on the
            // option id. For example, copying a ConnectionProfile option stores
            // CCCTKOperations.connprofile, not the source value.
            this.OptionId = source._optionid;
            this.Category = source._category;
            this.CommandLine = source._commandLine;
            this.Description = source._description;
            this.DescriptionLong = source._descriptionLong;
            this.DescriptionShort = source._descriptionShort;
            this.Name = source._name;
            this.Alias = source._alias;
            this.Min_Value = source._min_value;
            this.Max_Value = source._max_value;
            this.Dynamic_Attribute = source._dynamic_attribute;
            this.Masked = source._masked;
            this.OptionName = source._option;
            // Runs the full ValuetoSet setter after the possible values are in place, so
            // PossibleValueToSet is resolved again by matching this value. On the user path, its
            // ValuetoSet notification can also mark the copy selected and exportable.
            this.ValuetoSet = source._valuetoset;
            this.InitialValue = source._initialvalue;
            // Assigned after ValuetoSet, so the EDITABLE and PASSWORD validation in that setter
            // saw an empty type while copying.
            this.Type = source.Type;
            // Copied after ValuetoSet because that setter and its notification may already have
            // changed the flag. This setter still holds the flag fixed for a Not Specified value,
            // and on the user path forces it back to false for an empty one (Asset and PropOwnTag
            // excepted).
            this.ShouldBeExported = source._shouldBeExported;
            this.AutomationNameId = source._automationNameId;
            this.AutomationCategoryId = source._automationCategoryId;
            this.AutomationValueToSetId = source._automationValueToSetId;
            this.AutomationApplySettingsId = source._automationApplySettingsId;
            this.AutomationDescriptionId = source._automationDescriptionId;

            // Read-only types (checked case-insensitively) are reduced to a single possible value
            // equal to the copied value, selected at once. The PossibleValueToSet setter then
            // passes that same value to ValuetoSet, which returns early because it is unchanged.
            if (source.Type.ToUpper().Contains("READONLY"))
            {
                this.PossibleValues.Clear();
                this.PossibleValues.Add(this._valuetoset, "optionName");
                this.PossibleValuesOldNames.Clear();
                this.PossibleValuesOldNames.Add(this._valuetoset, "optionName");
                this.PossibleValueToSet = this.PossibleValues.ElementAt(0);
            }

        }

        /// <summary>
        /// Method invoked during a sort operation.
        /// This is an implementation of the interface.
        /// </summary>
        /// <param name="obj">Reference to the parent Option object.</param>
        public int CompareTo(System.Object obj)
        {
            // Any argument that is not an Option, null included, throws ArgumentException. Options
            // compare by Category using the culture-sensitive string comparison.
            Option option = obj as Option;
            if (option == null)
                throw new ArgumentException("Object is not Option");

            return Category.CompareTo(option.Category);
        }

        /// <summary>
        /// BIOS setup screen category name
        /// </summary>
        public string Category
        {
            get { return _category; }
            set
            {
                if (_category != value)
                {
                    _category = value;
                    OnPropertyChanged("Category");
                }
            }
        }

        /// <summary>
        /// OptionId
        /// </summary>
        public string OptionId
        {
            get { return _optionid; }
            set
            {
                if (_optionid != value)
                {
                    _optionid = value;
                    OnPropertyChanged("OptionId");
                }
            }
        }

        /// <summary>
        /// Option Automation Name ID.
        /// This has been used for the automation
        /// </summary>
        public string AutomationNameId
        {
            // The automation id setters store the value without raising PropertyChanged.
            get { return _automationNameId; }
            set
            {
                if (_automationNameId != value)
                {
                    _automationNameId = value;
                }
            }
        }

        /// <summary>
        /// Option Apply Settings Automation Id.
        /// This has been used for the automation
        /// </summary>

        public string AutomationApplySettingsId
        {
            get { return _automationApplySettingsId; }
            set
            {
                if (_automationApplySettingsId != value)
                {
                    _automationApplySettingsId = value;
                }
            }
        }

        /// <summary>
        /// Option Description Automation Id.
        /// This has been used for the automation
        /// </summary>

        public string AutomationDescriptionId
        {
            get { return _automationDescriptionId; }
            set
            {
                if (_automationDescriptionId != value)
                {
                    _automationDescriptionId = value;
                }
            }
        }

        /// <summary>
        /// Option Initial Value Automation Id.
        /// This has been used for the automation
        /// </summary>

        public string AutomationInitialValueId
        {
            get { return _automationInitialValueId; }
            set
            {
                if (_automationInitialValueId != value)
                {
                    _automationInitialValueId = value;
                }
            }
        }

        /// <summary>
        /// Option Value To Set Automation Id.
        /// This has been used for the automation
        /// </summary>

        public string AutomationValueToSetId
        {
            get { return _automationValueToSetId; }
            set
            {
                if (_automationValueToSetId != value)
                {
                    _automationValueToSetId = value;
                }
            }
        }

        /// <summary>
        /// Option Category Automation Id.
        /// This has been used for the automation
        /// </summary>
        public string AutomationCategoryId { 
            get { return _automationCategoryId; }
            set { 
                if(_automationCategoryId != value) { 
                    _automationCategoryId= value; 
                } 
            }
        }


        /// <summary>
        /// Type of the Option
        /// </summary>
        public string Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    // Type is matched elsewhere both case-sensitively (Contains and CompareTo in
                    // ValuetoSet and the validators) and upper-cased (READONLY, CHOOSABLE,
                    // BOOTORDER), so its letter case decides which branches apply.
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Valid minimum value of the Integer input
        /// </summary>
        public string Min_Value
        {
            // Kept as text. For CCTK_EDITABLE_REPLICATE options, ValidateOption and
            // ValidateUserInput convert it with Convert.ToUInt32, so it must hold an unsigned
            // integer there; the same holds for Max_Value.
            get { return _min_value; }
            set
            {
                if (_min_value != value)
                {
                    _min_value = value;
                    OnPropertyChanged("Min_Value");
                }
            }
        }

        /// <summary>
        /// Valid maximum value of the Integer input.
        /// </summary>
        public string Max_Value
        {
            get { return _max_value; }
            set
            {
                if (_max_value != value)
                {
                    _max_value = value;
                    OnPropertyChanged("Max_Value");
                }
            }
        }

        /// <summary>
        /// Whether Option has dynamic attributes available
        /// </summary>
        public bool Dynamic_Attribute
        {
            get { return _dynamic_attribute; }
            set
            {
                if (_dynamic_attribute != value)
                {
                    _dynamic_attribute = value;
                    OnPropertyChanged("Dynamic_Attribute");
                }
            }
        }

        /// <summary>
        /// Option Name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Alias Name of the Option
        /// </summary>
        public string Alias
        {
            get { return _alias; }
            set
            {
                if (_alias != value)
                {
                    _alias = value;
                    OnPropertyChanged("Alias");
                }
            }
        }

        /// <summary>
        /// Option Name
        /// </summary>
        public string OptionName
        {
            get { return _option; }
            set
            {
                if (_option != value)
                {
                    _option = value;
                    OnPropertyChanged("OptionName");
                }
            }
        }

        /// <summary>
        /// CommandLine parameter that will be used for CLI operations.
        /// </summary>
        public string CommandLine
        {
            get { return _commandLine; }
            set
            {
                if (_commandLine != value)
                {
                    _commandLine = value;
                    OnPropertyChanged("CommandLine");
                }
            }
        }

        /// <summary>
        /// General description of the Option.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Long description of the Option.
        /// </summary>
        public string DescriptionLong
        {
            get { return _descriptionLong; }
            set
            {
                if (_descriptionLong != value)
                {
                    _descriptionLong = value;
                    OnPropertyChanged("DescriptionLong");
                }
            }
        }

        /// <summary>
        /// Short description of the Option.
        /// </summary>
        public string DescriptionShort
        {
            get { return _descriptionShort; }
            set
            {
                if (_descriptionShort != value)
                {
                    _descriptionShort = value;
                    OnPropertyChanged("DescriptionShort");
                }
            }
        }

        /// <summary>
        /// Value to Set for the specified option which can be set from all the available possible values
        /// </summary>
        public string ValuetoSet
        {
            get { return _valuetoset; }
            set
            {
                // Resolved on every call, so the comparisons below follow the current resource
                // culture.
                string sNotSpecified = controllib_rm.GetString("L_NotSpecified") ?? "Not Specified";
                // Null and unchanged values are ignored entirely: no validation, alert, selection
                // update or notification happens.
                if ((_valuetoset != value) && (value != null))
                {
                    // User-driven path, taken when both MainViewModel flags are clear. Internal or
                    // multi-platform updates take the else branch, which skips alerts and
                    // validation.
                    if ((App.Instance.MainViewModel.IsChangeInternallyTriggered==false)
                        && (App.Instance.MainViewModel.IsMultiPlatformTriggered== false))
                    {
                        // Choosing Not Specified withdraws the option from export. For EDITABLE
                        // types it is also turned into an empty string before validation.
                        if (value == sNotSpecified)
                            this._shouldBeExported = false;
                        if ((value == sNotSpecified) && this._type.Contains("EDITABLE"))
                            value = string.Empty;
                        // Typed values are stored only if ValidateUserInput accepts them; a
                        // rejected value leaves the old value in place and clears the export flag.
                        // These Contains checks are case-sensitive.
                        if ((this._type.Contains("EDITABLE")) || (this._type.Contains("PASSWORD")))
                        {
                            if (ValidateUserInput(value))
                                this._valuetoset = value;
                            else
                                this._shouldBeExported = false;
                        }
                        else if ((this._optionid.CompareTo("SfuEnabled") == 0) && (value.CompareTo("Yes") == 0))
                        {
                            // Warns, then stores the value; enabling this option is not blocked.
                            App.Instance.ShowWindowAlert("L_SfuenabledWarning");
                            this._valuetoset = value;
                        }
                        else if (this._optionid == "RestoreBIOSSettings" || (this._optionid == "CmosDefaults" && value == "Enabled"))
                        {
                            // RestoreBIOSSettings with any value, or CmosDefaults set to Enabled,
                            // stores the value and then shows L_SysDefaultMsg formatted with the
                            // option id.
                            this._valuetoset = value;
                            App.Instance.ShowWindowAlertFormat("L_SysDefaultMsg", this._optionid);
                        }
                        else if (this._optionid.CompareTo("ConnectionProfile") == 0)
                            this._valuetoset = BusinessLogic.CCCTKOperations.connprofile;
                        else if (this._optionid.CompareTo("CloudAppProfile") == 0)
                            this._valuetoset = BusinessLogic.CCCTKOperations.cloudprofile;
                        else if (this._optionid.CompareTo("FotaProfile") == 0)
                            this._valuetoset = BusinessLogic.CCCTKOperations.fotaprofile;
                        else if (this._optionid.CompareTo("CsosProfile") == 0)
                            this._valuetoset = BusinessLogic.CCCTKOperations.csosprofile;
                        else if (this._optionid.CompareTo("HttpBootProfile") == 0)
                            this._valuetoset = BusinessLogic.CCCTKOperations.httpprofile;
                        else if (this._optionid.CompareTo("BIOSAuthenticationManagement") == 0)
                        {
                            // The profile ids above ignore the incoming value and take the profile
                            // kept in CCCTKOperations. BIOSAuthenticationManagement never stores
                            // the incoming value either. It uses the fixed payload file name when
                            // CCCTKOperations reports ABI provisioning or an added password;
                            // otherwise the old value stays.
                            if (BusinessLogic.CCCTKOperations.IsAbiProvisioned == true || BusinessLogic.CCCTKOperations.IsPasswordAdded == true)
                            {
                                this._valuetoset = "ABI_Payload.xml";
                            }
                        }
                        else
                            this._valuetoset = value;
                        if ((value == _initialvalue) || (value == sNotSpecified))
                        {
                            if (value == sNotSpecified)
                                this._shouldBeExported = false;
                        }
                        // Validation runs after storing when IsValidateEnabled is set or the view
                        // is RECOMMENDED.
                        if (IsValidateEnabled || App.Instance.MainViewModel.ViewMode == BusinessLogic.SelectFileViewModes.RECOMMENDED)
                        {
                            // The internal flag is raised only for the duration of ValidateOption.
                            // Since ValidateOption catches its own exceptions, the reset below is
                            // always reached.
                            App.Instance.MainViewModel.IsChangeInternallyTriggered = true;
                            ValidateOption();
                            App.Instance.MainViewModel.IsChangeInternallyTriggered = false;
                        }
                    }
                    else
                    {
                        // Internal and multi-platform updates store the value as given, except
                        // that the profile ids still take their values from CCCTKOperations.
                        if (this._optionid.CompareTo("ConnectionProfile") == 0)
                            this._valuetoset = BusinessLogic.CCCTKOperations.connprofile;
                        else if (this._optionid.CompareTo("CloudAppProfile") == 0)
                            this._valuetoset = BusinessLogic.CCCTKOperations.cloudprofile;
                        else if (this._optionid.CompareTo("FotaProfile") == 0)
                            this._valuetoset = BusinessLogic.CCCTKOperations.fotaprofile;
                        else if (this._optionid.CompareTo("CsosProfile") == 0)
                            this._valuetoset = BusinessLogic.CCCTKOperations.csosprofile;
                        else if (this._optionid.CompareTo("HttpBootProfile") == 0)
                            this._valuetoset = BusinessLogic.CCCTKOperations.httpprofile;
                        else this._valuetoset = value;
                    }

                    // Keeps the selected PossibleValue in step with the stored text by exact
                    // match. With no match the selection becomes null; for example, storing a
                    // typed value absent from the list clears the selection. Skipped when the list
                    // is null or empty.
                    if (this._possibleValues != null && this._possibleValues.Count > 0)
                    {
                        if (this._valuetoset != null)
                        {
                            this._possibleValueToSet = this._possibleValues.Where(p => p.Value == _valuetoset).FirstOrDefault();
                            OnPropertyChanged("PossibleValueToSet");
                        }
                    }

                    // This notification drives the override below, which on the user path marks
                    // the option selected, requests export and may rewrite password rules.
                    OnPropertyChanged("ValuetoSet");
                }
            }
        }

        /// <summary>
        /// Flag to identify to Validate the option.
        /// </summary>
        public bool IsValidateEnabled
        {
            get { return _isValidateEnabled; }
            set
            {
                // Stores and notifies on every assignment, even when the value is the same.
                _isValidateEnabled = value;
                OnPropertyChanged("IsValidateEnabled");
            }
        }

        /// <summary>
        /// Possible value to set out of the available values list
        /// </summary>
        public PossibleValue PossibleValueToSet
        {
            get { return _possibleValueToSet; }
            set
            {
                // Null selections are ignored, so clearing a bound list selection keeps the
                // previous value.
                if (value != null)
                {
                    _possibleValueToSet = value;
                    OnPropertyChanged("PossibleValueToSet");
                    // Routes the choice through ValuetoSet, so list selections get the same
                    // filtering, alerts and side effects as typed values. ValuetoSet then looks
                    // the entry up again by value and raises PossibleValueToSet a second time.
                    ValuetoSet = _possibleValueToSet.Value;
                }
            }
        }

        /// <summary>
        /// Initial Value that is being set while loading the dynamic attribute capability file
        /// </summary>
        public string InitialValue
        {
            get { return _initialvalue; }
            set
            {
                if (_initialvalue != value)
                {
                    _initialvalue = value;
                    OnPropertyChanged("InitialValue");
                }
            }
        }

        /// <summary>
        /// Flag to mask for sensitive information
        /// </summary>
        public bool Masked
        {
            get { return _masked; }
            set
            {
                if (_masked != value)
                {
                    _masked = value;
                    OnPropertyChanged("Masked");
                }
            }
        }

        /// <summary>
        /// Option validation status
        /// </summary>
        public StatusOptions Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnPropertyChanged("Status");
                }
            }
        }

        /// <summary>
        /// Whether option has been modified
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Notifies on every assignment. The ValuetoSet handling in OnPropertyChanged sets
                // the backing field directly and raises no IsSelected notification.
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Export the option with final modified value
        /// </summary>
        public bool ShouldBeExported
        {

            get { return _shouldBeExported; }
            set
            {
                string sNotSpecified = controllib_rm.GetString("L_NotSpecified") ?? "Not Specified";
                // Assigning the current value does nothing.
                if (_shouldBeExported != value)
                {
                    // While the value is Not Specified, the flag cannot change here, whether true
                    // or false is assigned.
                    if (_valuetoset != sNotSpecified)
                    {
                        this._shouldBeExported = value;

                        OnPropertyChanged("ShouldBeExported");
                    }
                    // For an empty or Not Specified value on the user path, every option except
                    // Asset and PropOwnTag is forced back to not exported, and the user is asked
                    // to enter it. For example, with an empty value, assigning true first stores
                    // true and notifies, then this block resets it to false and shows
                    // L_EnterOption with the option's Name.
                    if (_valuetoset == sNotSpecified || string.IsNullOrEmpty(_valuetoset))
                    {
                        if (App.Instance.MainViewModel.IsChangeInternallyTriggered == false)
                        {
                            string strAsset = "Asset";
                            string strPropOwnTag = "PropOwnTag";
                            if (_option.CompareTo(strAsset) != 0 && _option.CompareTo(strPropOwnTag) != 0)
                            {
                                this._shouldBeExported = false;
                                App.Instance.ShowWindowAlertFormat("L_EnterOption", Name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// List of possible values for an Option
        /// </summary>
        public PossibleValueCollection PossibleValues
        {
            get { return _possibleValues; }
            // The setter accepts null; the copy constructor and ValuetoSet check for null before
            // using the list.
            set { _possibleValues = value; }
        }

        /// <summary>
        /// List of possible values for an Option under their former names
        /// </summary>
        public PossibleValueCollection PossibleValuesOldNames
        {
            get { return _possibleValuesOldNames; }
            set { _possibleValuesOldNames = value; }
        }

        /// <summary>
        /// Notify that a property is changed.
        /// </summary>
        /// <param name="propertyName"> property name -ValuetoSet</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            string strValuetoset = "ValuetoSet";
            string strPwdRules;
            string strBakPwdRules = string.Empty;
            string EnablePwd = string.Empty;
            // Password rules are handled as five comma-separated fields. The first three are
            // rewritten below; the last two are kept, or set to zero when defaults are built.
            string[] pRulesArray = new string[5];
            string sNotSpecified = controllib_rm.GetString("L_NotSpecified")
                ?? "Not Specified";
            // Side effects apply only to ValuetoSet notifications on the user path once the
            // capability XML is loaded. Every other notification just raises the event.
            if ((propertyName.CompareTo(strValuetoset) == 0) && (App.Instance.MainViewModel.IsChangeInternallyTriggered == false)
                            && (App.Instance.MainViewModel.IsMultiPlatformTriggered == false) &&
                            BusinessLogic.CCCTKOperations.IsCapXmlLoaded)

            {
                if (OptionName == "StrongPassword")
                {
                    // isPwdRuleModified is a one-shot skip: when set, this StrongPassword change
                    // leaves the password rules alone and the flag is cleared.
                    if ((BusinessLogic.CCCTKOperations.isPwdRuleModified))
                    {
                        BusinessLogic.CCCTKOperations.isPwdRuleModified = false;
                    }
                    else
                    {

                        EnablePwd = ValuetoSet;
                        // Only the first option named PasswordConfiguration in the current view is
                        // updated. The loop breaks after it whether or not its value had five
                        // fields.
                        foreach (Option op in App.Instance.MainViewModel.OptionsCollectionInView)
                        {
                            if (op.OptionName == "PasswordConfiguration")
                            {

                                strPwdRules = op.ValuetoSet;
                                // An unset rule string is replaced by defaults matching the
                                // StrongPassword value: Enabled gives 8,1,1,0,0 and Disabled gives
                                // 4,0,0,0,0.
                                if (strPwdRules == sNotSpecified)
                                {

                                    if (EnablePwd == "Enabled")
                                    {
                                        pRulesArray[0] = "8";
                                        pRulesArray[1] = "1";
                                        pRulesArray[2] = "1";

                                    }
                                    else if (EnablePwd == "Disabled")
                                    {
                                        pRulesArray[0] = "4";
                                        pRulesArray[1] = "0";
                                        pRulesArray[2] = "0";
                                    }
                                    pRulesArray[3] = "0";
                                    pRulesArray[4] = "0";

                                }
                                else
                                {
                                    // An existing rule string is split on commas. Only a
                                    // five-field result is rewritten below; any other length
                                    // leaves PasswordConfiguration untouched.
                                    pRulesArray = strPwdRules.Split(',');
                                }

                                if (pRulesArray.Length == 5)
                                {
                                    if (EnablePwd == "Enabled")
                                    {
                                        // Enabled raises the first field to at least 8 and sets
                                        // fields two and three to 1; Disabled forces 4, 0 and 0
                                        // into them. For example, 6,0,0,1,0 becomes 8,1,1,1,0 when
                                        // enabled and 4,0,0,1,0 when disabled. A non-numeric first
                                        // field makes Convert.ToInt16 throw.
                                        if (Convert.ToInt16(pRulesArray[0]) < 8)
                                        {
                                            pRulesArray[0] = "8";
                                        }
                                        pRulesArray[1] = "1";
                                        pRulesArray[2] = "1";

                                    }
                                    else if (EnablePwd == "Disabled")
                                    {
                                        pRulesArray[0] = "4";
                                        pRulesArray[1] = "0";
                                        pRulesArray[2] = "0";
                                    }


                                    // The warning is skipped while MainViewModel.stongpwddialog is
                                    // set.
                                    if (CCTK.ViewModels.MainViewModel.stongpwddialog == false)
                                        App.Instance.ShowWindowAlert("L_PwdCfg_Change", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning, 4);
                                    // Assigning through the other option's setter runs its own
                                    // ValuetoSet logic and notification with the flags still
                                    // clear, so PasswordConfiguration is validated and handled
                                    // like a user edit.
                                    op.ValuetoSet = pRulesArray[0] + ',' + pRulesArray[1] + ',' + pRulesArray[2] + ',' + pRulesArray[3] + ',' + pRulesArray[4];

                                    // Export is then requested explicitly as well.
                                    op.ShouldBeExported = true;


                                    // The resulting rule string is also kept per view mode in
                                    // CCCTKOperations: one value for GENERIC, one for CURRENT, and
                                    // one shared by SAVED and RECOMMENDED.
                                    if (App.Instance.MainViewModel.ViewMode == BusinessLogic.SelectFileViewModes.GENERIC)
                                    {
                                        BusinessLogic.CCCTKOperations.GenericPwdRulesVal = op.ValuetoSet;

                                    }
                                    else if (App.Instance.MainViewModel.ViewMode == BusinessLogic.SelectFileViewModes.CURRENT)
                                    {
                                        BusinessLogic.CCCTKOperations.HostPwdRulesVal = op.ValuetoSet;
                                    }
                                    else if (App.Instance.MainViewModel.ViewMode == BusinessLogic.SelectFileViewModes.SAVED || App.Instance.MainViewModel.ViewMode == BusinessLogic.SelectFileViewModes.RECOMMENDED)
                                    {
                                        BusinessLogic.CCCTKOperations.SavedPwdRulesVal = op.ValuetoSet;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                // Every user-driven value change marks the option selected through the field,
                // without an IsSelected notification. It also requests export through the setter,
                // which may hold the flag or alert for Not Specified or empty values.
                this._isSelected = true;
                ShouldBeExported = true;

            }
            // Listeners are notified only after these side effects.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        }

        /// <summary>
        /// Validate the option
        /// </summary>
        public BusinessLogic.STATUS ValidateOption()
        {
            // Grades ValuetoSet against a reference option and writes the result into Status, and
            // for choosable types into each PossibleValue as well. Returns SUCCESS whenever it
            // completes, and FAIL only after an exception, which is shown to the user.
            try
            {
                string sNotSpecified = controllib_rm.GetString("L_NotSpecified") ?? "Not Specified";
                if (App.Instance.MainViewModel.ViewMode == BusinessLogic.SelectFileViewModes.RECOMMENDED)
                {
                    // In the RECOMMENDED view, the reference is the recommended option with the
                    // same id.
                    Option RecommenedOption = BusinessLogic.CCCTKOperations.FindRecommendedOption(this.OptionId);
                    if (RecommenedOption == null)
                    {
                        // Without a recommendation, a CCTK_PASSWORD_REPLICATE option with the
                        // Security profile selected shows Warning and L_ToBeSet as its initial
                        // value until a value is entered. Any other unmatched option becomes
                        // Neutral.
                        if (this.Type == "CCTK_PASSWORD_REPLICATE" && App.Instance.MainViewModel.SelectedProfiles.ContainsKey("Security"))
                        {
                            if (String.IsNullOrEmpty(this.ValuetoSet))
                            {
                                this.InitialValue = App.rm.GetString("L_ToBeSet");
                                this.Status = StatusOptions.Warning;
                            }
                            else
                            {
                                this.InitialValue = string.Empty;
                                this.Status = StatusOptions.Good;
                            }
                        }
                        else
                            this.Status = StatusOptions.Neutral;
                    }
                    else
                    {
                        // With a recommendation, a value that differs from InitialValue is a
                        // Warning; otherwise the recommended option's own status is copied.
                        if (ValuetoSet != InitialValue)
                        {
                            this.Status = StatusOptions.Warning;
                        }
                        else
                            this.Status = RecommenedOption.Status;
                    }
                    return BusinessLogic.STATUS.SUCCESS;
                }
                else
                {
                    // Other views compare against the host option with the same id; if there is
                    // none, the option becomes InvalidOption.
                    Option HostOption = BusinessLogic.CCCTKOperations.FindHostOption(this.OptionId);
                    if (HostOption != null)
                    {
                        // Starts as Neutral. Branches below that return without assigning a
                        // status, BOOTORDER and WLANREGIONCODE, leave it Neutral.
                        this.Status = StatusOptions.Neutral;

                        // For choosable types, every entry except Not Specified is valid only if
                        // the host lists exactly the same text. Status follows the entry equal to
                        // ValuetoSet, so a value matching no entry leaves it Neutral.
                        if (this.Type.ToUpper().Contains("CHOOSABLE"))
                        {
                            PossibleValue pValue;
                            for (int i = 0; i < this.PossibleValues.Count; i++)
                            {
                                pValue = this.PossibleValues.ElementAt(i);
                                string strPossibleValue = pValue.Value;
                                if (strPossibleValue.CompareTo(sNotSpecified) != 0)
                                {
                                    pValue.IsValid = false;
                                    for (int j = 0; j < HostOption.PossibleValues.Count; j++)
                                    {
                                        if (HostOption.PossibleValues[j].Value.CompareTo(strPossibleValue) == 0)
                                        {
                                            pValue.IsValid = true;
                                            break;
                                        }
                                    }

                                    if (this.ValuetoSet.CompareTo(strPossibleValue) == 0)
                                    {
                                        if (pValue.IsValid)
                                            this.Status = StatusOptions.Good;
                                        else
                                            this.Status = StatusOptions.InvalidValue;
                                    }
                                    // For AUTOON, when both the entry and ValuetoSet contain
                                    // SelectDays, a looser test applies: the entry is valid if any
                                    // host value contains it as a substring. This result overrides
                                    // the exact-match status set above.
                                    if ((this.OptionName.ToUpper().CompareTo("AUTOON") == 0) && (strPossibleValue.Contains("SelectDays")) && (this.ValuetoSet.Contains("SelectDays")))
                                    {
                                        for (int j = 0; j < HostOption.PossibleValues.Count; j++)
                                        {
                                            if (HostOption.PossibleValues[j].Value.Contains(strPossibleValue))
                                            {
                                                pValue.IsValid = true;
                                                break;
                                            }
                                        }

                                        if (pValue.IsValid == true)
                                            this.Status = StatusOptions.Good;
                                        else
                                            this.Status = StatusOptions.InvalidValue;
                                    }
                                    // Marks each checked entry so its validity is displayed.
                                    pValue.ShowStatus = true;
                                }
                            }
                        }
                        else if (this.Type.ToUpper().Contains("BOOTORDER"))
                        {
                            return BusinessLogic.STATUS.SUCCESS;
                        }
                        else if (this.OptionName.ToUpper().CompareTo("WLANREGIONCODE") == 0)
                        {
                            return BusinessLogic.STATUS.SUCCESS;
                        }
                        else if (this.OptionName.ToUpper().CompareTo("KEYBOARDBACKLIGHTCOLOR") == 0)
                        {
                            // Any value other than the exact text Not Specified is accepted as
                            // Good.
                            if (this.ValuetoSet.CompareTo("Not Specified") == 0)
                                this.Status = StatusOptions.InvalidValue;
                            else
                                this.Status = StatusOptions.Good;
                            return BusinessLogic.STATUS.SUCCESS;
                        }
                        else if (this.OptionName.CompareTo("Asset") == 0)
                        {
                            // Asset allows up to 64 characters and PropOwnTag below allows up to
                            // 80, both rejecting characters that CCCTKOperations.IsUnprintableChar
                            // flags. These are the same limits ValidateUserInput enforces.
                            if ((this.ValuetoSet.Length > 64) || (BusinessLogic.CCCTKOperations.IsUnprintableChar(ValuetoSet)))
                                this.Status = StatusOptions.InvalidValue;
                            else
                                this.Status = StatusOptions.Good;
                            return BusinessLogic.STATUS.SUCCESS;
                        }
                        else if (this.OptionName.CompareTo("PropOwnTag") == 0)
                        {
                            if ((this.ValuetoSet.Length > 80) || (BusinessLogic.CCCTKOperations.IsUnprintableChar(ValuetoSet)))
                                this.Status = StatusOptions.InvalidValue;
                            else
                                this.Status = StatusOptions.Good;

                            return BusinessLogic.STATUS.SUCCESS;
                        }
                        else if (this.Type.CompareTo("CCTK_EDITABLE_REPLICATE") == 0)
                        {
                            // Min_Value and Max_Value must convert to UInt32; empty or non-numeric
                            // bounds throw, which ends in the catch and returns FAIL. Only spaces
                            // are trimmed from the value before the inclusive range check.
                            UInt32 minValue = Convert.ToUInt32(this.Min_Value);
                            UInt32 maxValue = Convert.ToUInt32(this.Max_Value);

                            if (ValidateIntegerInput(this.ValuetoSet.TrimStart(' ').TrimEnd(' '), minValue, maxValue) == StatusIntegerValue.Good)
                                this.Status = StatusOptions.Good;
                            else
                                this.Status = StatusOptions.InvalidValue;
                            return BusinessLogic.STATUS.SUCCESS;
                        }
                        else
                        {
                            // Any other type is Good when it equals the host value after trimming
                            // spaces and leading zeros. For example, " 0042 " matches "42", and
                            // all-zero text trims to empty, so "0" matches "000".
                            if (HostOption.ValuetoSet.TrimStart(' ').TrimStart('0').TrimEnd(' ') == this.ValuetoSet.TrimStart(' ').TrimStart('0').TrimEnd(' '))
                                this.Status = StatusOptions.Good;
                            else
                                this.Status = StatusOptions.InvalidValue;
                            return BusinessLogic.STATUS.SUCCESS;
                        }

                    }
                    else
                    {
                        this.Status = StatusOptions.InvalidOption;
                    }

                    return BusinessLogic.STATUS.SUCCESS;
                }
            }
            catch (Exception Ex)
            {
                // Any exception is reported through the app's alert and the method returns FAIL,
                // leaving Status as it was at that point.
                App.Instance.ShowWindowAlert(Ex);
            }
            return BusinessLogic.STATUS.FAIL;
        }


        /// <summary>
        /// Validates if the integer input is valid or not
        /// </summary>
        /// <param name="strValue">String value that needs to be validated.</param>
        /// <param name="minValue">Minimum valid value.</param>
        /// <param name="maxValue">Maximum valid value.</param>
        /// <returns>StatusIntegerValue</returns>
        public StatusIntegerValue ValidateIntegerInput(string strValue, uint minValue, uint maxValue)
        {
            uint i;
            // NumberStyles.Integer permits surrounding whitespace and a leading sign, parsed with
            // the current culture. A negative number, a fraction or text above UInt32.MaxValue
            // fails to parse and reports NotInteger.
            if (UInt32.TryParse(strValue, NumberStyles.Integer, null, out i) == false)
            {
                return StatusIntegerValue.NotInteger;
            }
            // Both bounds are inclusive: with min 1 and max 60, "60" is Good and "0" is
            // OutOfRange.
            if ((i < minValue) || (i > maxValue))
            {
                return StatusIntegerValue.OutOfRange;
            }
            return StatusIntegerValue.Good;
        }

        /// <summary>
        /// Validates if the user input is valid or not
        /// </summary>
        /// <param name="value">Value entered by the user</param>
        /// <returns>bool</returns>
        public bool ValidateUserInput(string value)
        {
            try
            {
                // The value is passed through SecureString and back with the XmlSerialized
                // helpers, and the checks run on the resulting plain string.
                using (SecureString Text = UtilityClasses.XmlSerialized.ToSecureString(value))
                {

                    string UnsecuredString = UtilityClasses.XmlSerialized.convertToUNSecureString(Text);

                    // Empty input is refused with L_EnterValue, except for Asset and PropOwnTag,
                    // which may be blank.
                    if ((UnsecuredString.Length == 0) && this.OptionName.CompareTo("Asset") != 0 && this.OptionName.CompareTo("PropOwnTag") != 0)
                    {
                        App.Instance.ShowWindowAlert("L_EnterValue");
                        return false;
                    }

                    // Asset and PropOwnTag check length first, then printable characters, each
                    // failure showing its own alert.
                    if (this.OptionName.CompareTo("Asset") == 0)
                    {
                        if (UnsecuredString.Length > 64)
                        {
                            App.Instance.ShowWindowAlert("L_AssetLength");
                            return false;
                        }
                        else if (BusinessLogic.CCCTKOperations.IsUnprintableChar(UnsecuredString))
                        {
                            App.Instance.ShowWindowAlert("L_AssetCharacters");
                            return false;
                        }
                    }

                    else if (this.OptionName.CompareTo("PropOwnTag") == 0)
                    {
                        if (UnsecuredString.Length > 80)
                        {
                            App.Instance.ShowWindowAlert("L_PropownTagLength");
                            return false;
                        }
                        else if (BusinessLogic.CCCTKOperations.IsUnprintableChar(UnsecuredString))
                        {
                            App.Instance.ShowWindowAlert("L_PropownTagCharacters");
                            return false;
                        }
                    }
                    else if (this.Type.CompareTo("CCTK_EDITABLE_REPLICATE") == 0)
                    {
                        // Range bounds come from Min_Value and Max_Value; on failure, the alert
                        // names the option and both bounds.
                        UInt32 minValue = Convert.ToUInt32(this.Min_Value);
                        UInt32 maxValue = Convert.ToUInt32(this.Max_Value);

                        if (ValidateIntegerInput(UnsecuredString, minValue, maxValue) != StatusIntegerValue.Good)
                        {
                            App.Instance.ShowWindowAlertFormat("L_EnterMinutes", this.Name, this.Min_Value, this.Max_Value);
                            return false;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // If anything throws, including a bound that does not convert, the error is shown
                // and the method still returns true, so ValuetoSet stores the value.
                App.Instance.ShowWindowAlert(Ex);
            }
            // Any other option, including PASSWORD types, is accepted once it is non-empty.
            return true;
        }

        /// <summary>
        /// Creating the Deep Copy for the Option
        /// </summary>
        /// <returns>Cloned Option</returns>
        public Option Clone()
        {
            // Copies through the copy constructor, so its setter side effects and uncopied fields
            // apply to the clone as well.
            return new Option(this);
        }
    }
}
