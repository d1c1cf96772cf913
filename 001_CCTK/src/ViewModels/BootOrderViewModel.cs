/*
 * Backs a boot order editor that keeps separate legacy and UEFI boot lists and shows one of them,
 * chosen by BootListType, through an observable collection wrapped in a CollectionViewSource.
 * Edits made through the move, add and remove methods, or through the Status, DevNumber, DevType
 * or Sequence properties of a shown entry, set IsDataModified. A handler registered under the
 * IsInEditMode name snapshots both lists by cloning, so Revert can rebuild the lists and the view
 * from that snapshot. ValidateAndChangeBootOrderCollection checks device types against the current
 * list type, and Commit drops entries whose DevType is empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using ControlLibrary.MVVM;
using CCTK.DataClasses;
using Torritix.CCTK.BusinessLogic;
using CCTK.UtilityClasses;
using ControlLibrary;

namespace CCTK.ViewModels
{
    public class BootOrderViewModel : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// Clone snapshots of LegacyBootOrder and UefiBootOrder taken by OnIsInEditModeChanged;
        /// they stay null until the first snapshot, and Revert reads them.
        /// </summary>
        private List<BootOrder> _legacyBootOrderCollectionBeforeEdit;
        private List<BootOrder> _uefiBootOrderCollectionBeforeEdit;
        private bool _isInEditMode = false;
        private bool _isDataModified = false;
        /// <summary>
        /// Which list, legacy or UEFI, the view is editing; NOTSET makes MoveUp and MoveDown show
        /// an alert instead of moving.
        /// </summary>
        BootOrderType _bootListType = BootOrderType.NOTSET;
        /// <summary>
        /// The list type that is marked active; ActiveBootList compares it with _bootListType.
        /// </summary>
        BootOrderType _activeBootList = BootOrderType.NOTSET;
        private RelayCommand _moveUpCommand;
        private RelayCommand _moveDownCommand;

        /// <summary>
        /// Lowercase substrings a UEFI entry's DevType must contain, compared against
        /// DevType.ToLower(), so "USB Device" matches "usb device"; a match anywhere in the string
        /// counts.
        /// </summary>
        private string[] uefiBootorderValidEntry = {"hard disk", "usb device", "embedded nic ipv4", "embedded nic ipv6", "cdrom", "uefi", "fibre channel", "fibreex channel", "i1394 device", "i2o device", "infiniband device", "vendor device", "uart device", "lun device", "vlan device", "nvme device", "uri device", "ufs device", "sd device", "bluetooth device", "wi-fi device", "emmc device" };

        #endregion

        #region Properties

        public CollectionViewSource BootOrderCollectionViewSource { get; set; }
        public ObservableCollection<BootOrder> BootOrderCollectionInView { get; set; }

        public List<BootOrder> LegacyBootOrder { get; set; }
        public List<BootOrder> UefiBootOrder { get; set; }


        public ModeType LegacySupport { get; set; }
        public BootOrderType DefaultActiveBootListType { get; set; }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { _isInEditMode = value; OnPropertyChanged("IsInEditMode"); }
        }
        public BootOrderType BootListType
        {
            get
            {
                return _bootListType;
            }

            set
            {
                _bootListType = value;
                OnPropertyChanged("BootListType");
            }
        }
        public BootOrderType ActiveBootListType
        {
            get
            {
                return _activeBootList;
            }
            set
            {
                _activeBootList = value;
                // Raises the ActiveBootList name, because that property's value is derived from
                // _activeBootList.
                OnPropertyChanged("ActiveBootList");
            }
        }
        public bool ActiveBootList
        {
            get
            {
                // True only when the active type equals the edited list type, for example both
                // UEFI.
                if (_activeBootList == _bootListType)
                    return true;
                else
                    return false;
            }

            set
            {
                // Setting true marks the edited list as active; setting false clears the active
                // type to NOTSET only if this list was the active one, so with BootListType UEFI
                // and active LEGACY, false leaves LEGACY in place.
                if (value)
                    _activeBootList = _bootListType;
                else
                    if (_bootListType == _activeBootList)
                    _activeBootList = Torritix.CCTK.BusinessLogic.BootOrderType.NOTSET;

                OnPropertyChanged("ActiveBootList");
            }
        }
        public string ActiveBootListText
        {
            get
            {
                return App.rm.GetString("L_ActiveBootOrder_ToolTipTxt");
            }
        }

        public string BootlistTypeString
        {
            get
            {
                return BootListType.ToString();
            }
        }

        public bool IsDataModified { get { return _isDataModified; } set { _isDataModified = value; OnPropertyChanged("IsDataModified"); } }

        public ICommand MoveUpCommand
        {
            get
            {
                // Created on first access and cached, so the UI always binds to the same command
                // instance; CanMoveUp decides whether it can run.
                if (_moveUpCommand == null)
                    _moveUpCommand = new RelayCommand(param => this.MoveUp(), param => this.CanMoveUp);
                return _moveUpCommand;
            }
        }
        public ICommand MoveDownCommand
        {
            get
            {
                if (_moveDownCommand == null)
                    _moveDownCommand = new RelayCommand(param => this.MoveDown(), param => this.CanMoveDown);
                return _moveDownCommand;
            }
        }
        #endregion

        #region Constructor

        public BootOrderViewModel()
        {
            // The collection must exist before the view source is built, since the view wraps it
            // and supplies the current position used by the move methods.
            BootOrderCollectionInView = new ObservableCollection<BootOrder>();
            OnPropertyChanged("BootOrderCollectionInView");
            BootOrderCollectionViewSource = new CollectionViewSource()
            {
                Source = this.BootOrderCollectionInView
            };
            OnPropertyChanged("BootOrderCollectionViewSource");

            // Ties the snapshot logic to IsInEditMode changes reported through
            // ViewModelPropertyChangeHandler.
            ViewModelPropertyChangeHandler.RegisterHandler("IsInEditMode", OnIsInEditModeChanged);
            BootOrderCollectionInView.CollectionChanged += BootOrderCollectionInView_CollectionChanged;
        }

        /// <summary>
        /// Takes the snapshot only when entering edit mode with no pending changes, so toggling
        /// edit mode after edits keeps the older snapshot that Revert needs. LegacyBootOrder and
        /// UefiBootOrder must be set by then, as foreach over a null list throws
        /// NullReferenceException.
        /// </summary>
        private void OnIsInEditModeChanged(ViewModelBase sender)
        {
            Debug.Print("IsInEditMode: {0}", IsInEditMode);

            if (IsInEditMode && !IsDataModified)
            {
                _legacyBootOrderCollectionBeforeEdit = new List<BootOrder>();
                _uefiBootOrderCollectionBeforeEdit = new List<BootOrder>();

                foreach (var item in LegacyBootOrder)
                    _legacyBootOrderCollectionBeforeEdit.Add(item.Clone());
                foreach (var item in UefiBootOrder)
                    _uefiBootOrderCollectionBeforeEdit.Add(item.Clone());

                Debug.Print("Current State Backup Created");
            }
            else
            {
                Debug.Print("State Backup Left Alone");
            }
        }

        /// <summary>
        /// Subscribes to PropertyChanged only for items added to the view collection, so field
        /// edits on those entries can mark the data as modified; every collection change also
        /// re-raises the collection property.
        /// </summary>
        private void BootOrderCollectionInView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (BootOrder bo in e.NewItems)
                {
                    bo.PropertyChanged += BootOrder_PropertyChanged;
                }
            }
                        OnPropertyChanged("BootOrderCollectionInView");
        }

        /// <summary>
        /// Only these four properties count as modifications; a change to Shortform or Description,
        /// for example, leaves IsDataModified untouched.
        /// </summary>
        private void BootOrder_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Status":
                case "DevNumber":
                case "DevType":
                case "Sequence":
                    IsDataModified = true;
                    break;
            }
        }
        #endregion
        #region Methods

        private void MoveUp()
        {
            if (BootListType == BootOrderType.NOTSET)
                App.Instance.ShowWindowAlert("L_BootOrder");
            else
            {
                // Uses the view's current position as an index into the underlying collection; at
                // position 2 the selected entry moves to 1. CanMoveUp keeps this away from
                // position 0.
                BootOrderCollectionInView.Move(BootOrderCollectionViewSource.View.CurrentPosition, BootOrderCollectionViewSource.View.CurrentPosition - 1);
                IsDataModified = true;
            }
        }

        /// <summary>
        /// Returns true if an item is selected, the Boot order list has more than one item 
        /// and the currently selected item isn't the first item.
        /// </summary>
        private bool CanMoveUp
        {
            get
            {
                // No selection means there is nothing to move.
                if (BootOrderCollectionViewSource.View.CurrentItem == null)
                    return false;

                if (BootOrderCollectionInView.Count < 2)
                    return false;

                // Position 0 is the top, so moving up would target index -1.
                if (BootOrderCollectionViewSource.View.CurrentPosition == 0)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Moves the selected item down one position in the Boot Order list.
        /// </summary>
        private void MoveDown()
        {
            if (BootListType == BootOrderType.NOTSET)
                App.Instance.ShowWindowAlert("L_BootOrder");
            else
            {
                // Moves the selected entry from its current position to the next one; at position
                // 2 in a list of 4 it moves to 3. CanMoveDown keeps this away from the last index.
                BootOrderCollectionInView.Move(BootOrderCollectionViewSource.View.CurrentPosition, BootOrderCollectionViewSource.View.CurrentPosition + 1);
                IsDataModified = true;
            }

        }

        /// <summary>
        /// Returns true if an item is selected, the boot order list has more than one item 
        /// and the currently selected item isn't the last item.
        /// </summary>
        private bool CanMoveDown
        {
            get
            {
                if (BootOrderCollectionViewSource.View.CurrentItem == null)
                    return false;

                if (BootOrderCollectionInView.Count < 2)
                    return false;

                // The last index is Count - 1; with 4 entries, position 3 cannot move down.
                if (BootOrderCollectionViewSource.View.CurrentPosition == (BootOrderCollectionInView.Count - 1))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Add a new Boot Order to the Boot Order collection
        /// </summary>
        public void AddNew()
        {
            // Starts the entry with the edited list's type, empty text fields and Status true. An
            // entry whose DevType stays empty is dropped by Commit if it ends up in
            // LegacyBootOrder or UefiBootOrder.
            BootOrder newBootOrder = new BootOrder(BootListType)
            {
                Sequence = string.Empty,
                DevType = string.Empty,
                DevNumber = string.Empty,
                Shortform = string.Empty,
                Description = string.Empty,
                Status = true,
                IsDeviceReadOnly = false
            };

            BootOrderCollectionInView.Add(newBootOrder);
            IsDataModified = true;
        }

        /// <summary>
        /// Deletes the boot device at the given index in the boot order list.
        /// </summary>
        public void RemoveAt(int index)
        {
            // ObservableCollection.RemoveAt throws ArgumentOutOfRangeException when index is
            // outside 0 to Count - 1.
            BootOrderCollectionInView.RemoveAt(index);
            IsDataModified = true;
        }

        /// <summary>
        /// For a legacy list, flags each entry whose DevType contains "uefi". For any other type,
        /// flags each entry whose DevType contains none of the substrings in
        /// uefiBootorderValidEntry. It gathers the flagged Shortform names and positions, then
        /// rebuilds the device type choices of entries whose type differs from BootListType.
        /// </summary>
        public void ValidateAndChangeBootOrderCollection()
        {
            var invalidItems = new List<int>();
            string invalidString = null;
            int index = 0;
            if (BootListType == BootOrderType.LEGACY)
            {
                foreach (BootOrder boot in BootOrderCollectionInView)
                {
                    // Lowercasing makes the match case-insensitive, so "UEFI Hard Disk" is
                    // flagged.
                    if (boot.DevType.ToLower().Contains("uefi"))
                    {
                        // Builds a comma-separated list of names for the alert; flagged entries
                        // "A" and "B" give "A, B".
                        if (invalidString == null)
                            invalidString = boot.Shortform;
                        else
                           invalidString = invalidString + ", " + boot.Shortform;

                        invalidItems.Add(index);
                    }
                    // Counts every entry, flagged or not, so the stored indexes match positions in
                    // BootOrderCollectionInView.
                    index++;
                }
            }
            else
            {
                foreach (BootOrder boot in BootOrderCollectionInView)
                {
                    var uefiDetected = false;
                    // The loop keeps checking the remaining substrings after a match; any single
                    // match clears the entry.
                    foreach (string devtype in uefiBootorderValidEntry)
                    {
                        if (boot.DevType.ToLower().Contains(devtype))
                        {
                            uefiDetected = true;
                        }

                    }
                    if (uefiDetected == false)
                    {
                        if (invalidString == null)
                            invalidString = boot.Shortform;
                        else
                            invalidString = invalidString + ", " + boot.Shortform;

                        invalidItems.Add(index);
                    }
                    index++;
                }
            } 

            // Flagged entries are removed only when the alert returns OK; otherwise they stay in
            // the list.
            if (invalidString != null)               
                if (App.Instance.ShowWindowAlertFormat("L_Invalid", invalidString) == System.Windows.MessageBoxResult.OK)
                    foreach (int item in invalidItems.Reverse<int>())
                       BootOrderCollectionInView.RemoveAt(item);
                  
            foreach (BootOrder bootorderItem in BootOrderCollectionInView)
            {
                // Only entries built for the other list type get new choices;
                // AddSelected_BootorderType_DeviceTypes sets their BtorderType, so later calls
                // skip them.
                if (bootorderItem.BtorderType != BootListType)
                {
                    bootorderItem.PossibleDeviceTypes.Clear();
                    AddSelected_BootorderType_DeviceTypes(bootorderItem);
                    // Selects the first choice whose Value equals the entry's DevType;
                    // FirstOrDefault yields the default value when none matches.
                    bootorderItem.PossibleValueToSet = bootorderItem.PossibleDeviceTypes.FirstOrDefault(item => (item.Value == bootorderItem.DevType));
                }
            }
        }
        /// <summary>
        /// Fills an entry's device type choices with localized names for the current list type and
        /// sets its BtorderType to match. LEGACY gets the legacy set, and any other type, including
        /// NOTSET, gets the UEFI set.
        /// </summary>
        private void AddSelected_BootorderType_DeviceTypes(BootOrder bootorderItem)
        {
            if (BootListType == BootOrderType.LEGACY)
            {
                bootorderItem.BtorderType = BootOrderType.LEGACY;
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_FloppyDisk"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_FloppyDiskUsb"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_HardDisk"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_CdRom"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_CdRomUsb"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Pcmcia"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_GenericUsb"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_HardDiskUsb"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_NicOnBoard"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Nic"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_ZipUsb"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_GenericZipUsb"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Bev"), "optionName");
            }
            else
            {
                bootorderItem.BtorderType = BootOrderType.UEFI;
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_HardDisk"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_GenericUsb"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_CdRom"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Nic_Ipv4"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Nic_Ipv6"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_HardDiskUsb"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Fibrechannel"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Fibrechannelex"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_I1394"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_I2o"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Infiniband"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Vendor"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_UART"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Lun"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Vlan"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Nvme"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Uri"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Ufs"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Sd"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Bluetooth"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Wifi"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Emmc"), "optionName");
                bootorderItem.PossibleDeviceTypes.Add(App.rm.GetString("L_BootOrderDev_Uefi"), "optionName");
            }
        }
        /// <summary>
        /// Works on LegacyBootOrder and UefiBootOrder, not on the view collection, and removes each
        /// entry whose DevType is null or empty. An exception is shown through the application
        /// alert rather than thrown to the caller.
        /// </summary>
        public void Commit()
        {
            try
            {
                for (int i = 0; i < LegacyBootOrder.Count; i++)
                {
                    if (string.IsNullOrEmpty(LegacyBootOrder.ElementAt(i).DevType))
                    {
                        LegacyBootOrder.RemoveAt(i);
                        // Steps back after a removal so the entry that shifted into index i is
                        // checked too; in [A, "", "", B] both empty entries at 1 and 2 are
                        // removed, leaving [A, B].
                        i--;
                    }
                }
                for (int i = 0; i < UefiBootOrder.Count; i++)
                {
                    if (string.IsNullOrEmpty(UefiBootOrder.ElementAt(i).DevType))
                    {
                        UefiBootOrder.RemoveAt(i);
                        i--;
                    }
                }
                Debug.Print("Boot Order Edits Commited");
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
        }

        /// <summary>
        /// Restores both lists and the view from the edit-mode snapshot, adding clones so later
        /// edits never alter the snapshot and Revert can run again with the same result.
        /// </summary>
        public void Revert()
        {
            if (_legacyBootOrderCollectionBeforeEdit != null)
            {
                LegacyBootOrder.Clear();
                _legacyBootOrderCollectionBeforeEdit.ForEach(item => LegacyBootOrder.Add(item.Clone()));
            }
            if (_uefiBootOrderCollectionBeforeEdit != null)
            {
                UefiBootOrder.Clear();
                _uefiBootOrderCollectionBeforeEdit.ForEach(item => UefiBootOrder.Add(item.Clone()));
            }
            BootOrderCollectionInView.Clear();
            // The view is refilled from the snapshot that matches BootListType; any type other
            // than LEGACY uses the UEFI snapshot.
            if (BootListType == BootOrderType.LEGACY)
                _legacyBootOrderCollectionBeforeEdit.ForEach(item => BootOrderCollectionInView.Add(item.Clone()));
            else
                _uefiBootOrderCollectionBeforeEdit.ForEach(item => BootOrderCollectionInView.Add(item.Clone()));

            // The restored state counts as unmodified, so the next switch into edit mode takes a
            // fresh snapshot.
            IsDataModified = false;
            Debug.Print("Boot Order Edits Reverted");
        }
        #endregion

    }
}
