/*
 * Models one editable boot-sequence entry as a data-bound object whose changes are reported
 * through PropertyChanged. The constructor fills the device-type and device-number choice lists.
 * Picking a device type through either DevType or PossibleValueToSet keeps the other in step. The
 * central OnPropertyChanged method rebuilds the short form and the descriptions whenever the
 * device type or number changes, before it raises the event. Clone copies an entry into a fresh
 * instance, and the order of its steps matters because the setters overwrite one another.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Torritix.CCTK.BusinessLogic;
using Torritix.CCTK.Util;

namespace CCTK.DataClasses
{
    public class BootOrder : INotifyPropertyChanged
    {
        // Backing fields
        private string _sequence = string.Empty, _devtype = string.Empty, _devnum = String.Empty, _shortform = String.Empty, _description = String.Empty;
        private string _descriptionLong = String.Empty, _descriptionShort = String.Empty;
        private bool _status;
        private bool _isDeviceReadOnly = false;

        /// <summary>
        /// The list item that matches DevType, so a selector bound to PossibleDeviceTypes and
        /// DevType stay in step.
        /// </summary>
        private PossibleValue _possibleValueToSet;

        #region DevTypeDropDown

        private PossibleValueCollection _possibleDeviceTypes = new PossibleValueCollection();
        private ObservableCollection<string> _possibleDeviceNums = new ObservableCollection<string> { };
        #endregion

        /// <summary>
        /// Resource strings loaded in the constructor and returned by StatusText, depending on
        /// Status.
        /// </summary>
        private string EnableToolTipStr;
        private String DisableToolTipStr;

        private BootOrderType _type = BootOrderType.NOTSET;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The entry type decides the device list: Boot gets 13 device types and every other type
        /// gets 23. Each is a localized name added with the same second argument. Device numbers
        /// are always "0" through "9", and the tooltip strings are also loaded here.
        /// </summary>
        public BootOrder(BootOrderType bootorderType)
        {
            // Set first so the type is known before any other property changes; no handler can be
            // attached yet, so no event reaches anyone.
            this.BtorderType = bootorderType;
            if (bootorderType == BootOrderType.Boot)
            {
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_FloppyDisk"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_FloppyDiskUsb"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_HardDisk"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_CdRom"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_CdRomUsb"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Pcmcia"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_GenericUsb"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_HardDiskUsb"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_NicOnBoard"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Nic"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_ZipUsb"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_GenericZipUsb"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Bev"), "optionName");
            }
            else
            {
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_HardDisk"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_GenericUsb"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Nic_Ipv4"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Nic_Ipv6"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_HardDiskUsb"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_CdRom"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Fibrechannel"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Fibrechannelex"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_I1394"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_I2o"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Infiniband"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Vendor"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_UART"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Lun"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Vlan"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Nvme"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Uri"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Ufs"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Sd"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Bluetooth"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Wifi"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Emmc"), "optionName");
                PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Uefi"), "optionName");
            }

            PossibleDeviceNums.Add("0");
            PossibleDeviceNums.Add("1");
            PossibleDeviceNums.Add("2");
            PossibleDeviceNums.Add("3");
            PossibleDeviceNums.Add("4");
            PossibleDeviceNums.Add("5");
            PossibleDeviceNums.Add("6");
            PossibleDeviceNums.Add("7");
            PossibleDeviceNums.Add("8");
            PossibleDeviceNums.Add("9");

			EnableToolTipStr = App.rm.GetString("L_EnableBootOrder_ToolTipTxt");
            DisableToolTipStr = App.rm.GetString("L_DisableBootOrder_ToolTipTxt");
        }

        public BootOrderType BtorderType
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("BtorderType");
                }
            }
        }

        public String Sequence
        {
            get { return _sequence; }
            set
            {
                if (_sequence != value)
                {
                    _sequence = value;
                    OnPropertyChanged("Sequence");
                }
            }
        }

        public String DevType
        {
            get { return _devtype; }
            set
            {
                // The equality guard also ends the round trip with PossibleValueToSet, whose
                // setter writes DevType back with the same value.
                if (_devtype != value)
                {
                    _devtype = value;
                    // Besides raising the event, this call rebuilds Shortform and may reset the
                    // descriptions, as handled in OnPropertyChanged.
                    OnPropertyChanged("DevType");

                    if (!String.IsNullOrEmpty(_devtype))
                    {
                        // Matches by the list item's Value; when nothing matches, FirstOrDefault
                        // gives null and the PossibleValueToSet setter ignores it, so the earlier
                        // selection stays.
                        var PossibleValueObject = PossibleDeviceTypes.FirstOrDefault(item => item.Value == _devtype);

                        // Trace: DevType set to a listed name makes this assign its item, which
                        // raises PossibleValueToSet and sets DevType to the same name; the guard
                        // above stops there.
                        PossibleValueToSet = PossibleValueObject;
                    }
                }
            }
        }

        public String DevNumber
        {
            get { return _devnum; }
            set
            {
                if (_devnum != value)
                {
                    _devnum = value;
                    OnPropertyChanged("DevNumber");
                }
            }
        }

        public String Shortform
        {
            get { return _shortform; }
            set
            {
                if (_shortform != value)
                {
                    _shortform = value;
                    OnPropertyChanged("Shortform");
                }
            }
        }

        public String Description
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

        public String DescriptionLong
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

        public String DescriptionShort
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

        public bool Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    // StatusText depends on Status, so both are announced and bound tooltips
                    // refresh.
                    OnPropertyChanged("Status");
                    OnPropertyChanged("StatusText");
                }
            }
        }

        public String StatusText
        {
            get
            {
                // False shows the enable text and true the disable text.
                if (_status == false) return EnableToolTipStr;
                else
                    return DisableToolTipStr;
            }
        }
        public bool IsDeviceReadOnly
        {
            get { return _isDeviceReadOnly; }
            set
            {
                if (_isDeviceReadOnly != value)
                {
                    _isDeviceReadOnly = value;
                    OnPropertyChanged("IsDeviceReadOnly");
                }
            }
        }

        public PossibleValue PossibleValueToSet
        {
            get { return this._possibleValueToSet; }
            set
            {
                // Null is ignored, so the selection can't be cleared through this setter and
                // DevType never gets a null from here.
                if (value != null)
                {
                    this._possibleValueToSet = value;
                    // Raised even when the same item is set again, because this setter has no
                    // equality check.
                    OnPropertyChanged("PossibleValueToSet");
                    // Keeps DevType equal to the selected item's Value; setting it runs the
                    // DevType setter and with it the short-form rebuild.
                    this.DevType = this._possibleValueToSet.Value;
                }
            }
        }
        public PossibleValueCollection PossibleDeviceTypes
        {
            get { return _possibleDeviceTypes; }
            set { _possibleDeviceTypes = value; }
        }
        public ObservableCollection<String> PossibleDeviceNums
        {
            get { return _possibleDeviceNums; }
            set { _possibleDeviceNums = value; }
        }

        /// <summary>
        /// Handles DevType and DevNumber before the event is raised, so listeners see a Shortform
        /// and descriptions that already match the new values.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if ((propertyName == "DevType") || (propertyName == "DevNumber"))
            {
                // Saved so the code below can tell whether the short form really changed.
                String old_shortform = this.Shortform;

                // Each change of type or number rebuilds the short form from scratch, so a number
                // suffix never piles up.
                this.Shortform = CCCTKOperations.LookupDeviceShortForm(this.DevType);
                // Number "0" or an empty number adds no suffix. If the lookup gives "X", number
                // "0" leaves "X" and number "2" makes "X.2".
                if (!String.IsNullOrEmpty(this.DevNumber) && (this.DevNumber != "0"))
                {
                    this.Shortform += ("." + this.DevNumber);
                }

                // The descriptions are reset to DevType when no description exists yet, or when a
                // short form already existed and has now changed. Going from "X" to "X.2" resets
                // them. A first short form with a description already present keeps that
                // description.
                if ((this.Description.Length == 0) || (old_shortform.Length != 0 && old_shortform != this.Shortform))
                {
                    this.Description = this.DevType;
                    this.DescriptionLong = this.DevType;
                    this.DescriptionShort = this.DevType;
                }
            }

            // Checked for null because nothing may be subscribed, as during construction.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Builds a new entry through the constructor, so the clone gets its own freshly filled
        /// choice lists for the same entry type.
        /// </summary>
        public BootOrder Clone()
        {
            BootOrder tempObj = new BootOrder(this._type);
            tempObj.Sequence = this.Sequence;
            // DevType and DevNumber are copied before the descriptions. On the new object, setting
            // DevType finds an empty Description and overwrites all three descriptions with the
            // type name. Copying them afterwards restores the source's text.
            tempObj.DevType = this.DevType;
            // Shortform is never copied; these two assignments make the clone rebuild it from type
            // and number.
            tempObj.DevNumber = this.DevNumber;
            tempObj.Status = this.Status;
            tempObj.Description = this.Description;
            tempObj.DescriptionLong = this.DescriptionLong;
            tempObj.DescriptionShort = this.DescriptionShort;

            return tempObj;
        }
    }
}
