/*
 * Holds advanced battery charge configuration rows (AdvBatChrgCfg) for binding, tracks edits to
 * them and can undo those edits. Entering edit mode with IsDataModified false saves a clone of
 * each row, and Revert puts clones of that saved list back. Rows added to the collection are
 * hooked so that changes to BODHr, BODmn, WPhr or WPmn set IsDataModified.
 * ValidateAndChangeBatteryCollection asks the user before removing rows whose BeginingOfDay is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Management;
using ControlLibrary.MVVM;
using System.Windows.Data;
using CCTK;
using CCTK.DataClasses;
using System.Windows;
using System.Windows.Controls;

namespace CCTK.ViewModels
{
    public class AdvBatteryViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until the first snapshot; while it is null, Revert only clears IsDataModified.
        /// </summary>
        private List<AdvBatChrgCfg> _AdvBattCfgCollectionBeforeEdit;
        public CollectionViewSource AdvBattCfgCollectionViewSource { get; set; }
        public ObservableCollection<AdvBatChrgCfg> BatteryCollectionInView { get; set; }

        private bool _batteryMode;

        public bool BatteryMode
        {
            get { return _batteryMode; }
            set
            {
                _batteryMode = value;
                OnPropertyChanged("BatteryMode");
            }

        }


        private bool _isInEditMode;
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                _isInEditMode = value;
                OnPropertyChanged("IsInEditMode");
            }
        }

        private bool _applyAllSettings;
        public bool ApplyAllSettings
        {
            get { return _applyAllSettings; }
            set
            {
                _applyAllSettings = value;
                OnPropertyChanged("ApplyAllSettings");
            }
        }

        public AdvBatteryViewModel()
        {
            BatteryCollectionInView = new ObservableCollection<AdvBatChrgCfg>();
            OnPropertyChanged("BatteryCollectionInView");

            AdvBattCfgCollectionViewSource = new CollectionViewSource();
            AdvBattCfgCollectionViewSource.Source = BatteryCollectionInView;
            OnPropertyChanged("AdvBattCfgCollectionViewSource");

            BatteryCollectionInView.CollectionChanged += BatteryCollectionInView_CollectionChanged;
            // The registered routine reads the backing field _isInEditMode, which the IsInEditMode
            // setter assigns before raising its notification.
            ViewModelPropertyChangeHandler.RegisterHandler("IsInEditMode", OnIsEditModeChanged);

        }

        private void OnIsEditModeChanged(object sender)
        {

            Debug.Print("IsEnableMode: {0}", _isInEditMode);
            // The snapshot is taken only on an unmodified entry to edit mode, so switching edit
            // mode on again with pending changes keeps the earlier backup.
            if (_isInEditMode && !IsDataModified)
            {

                _AdvBattCfgCollectionBeforeEdit = new List<AdvBatChrgCfg>();
                foreach (AdvBatChrgCfg item in BatteryCollectionInView)
                    _AdvBattCfgCollectionBeforeEdit.Add(item.Clone());
                Debug.Print("Current State Backup Created");


            }
            else
            {
                Debug.Print("State Backup Left Alone");
            }
        }

        private void BatteryCollectionInView_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only added rows get hooked. This includes rows restored by Revert, so edits made
            // after a revert still set IsDataModified.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (AdvBatChrgCfg item in e.NewItems)
                    {
                        item.PropertyChanged += Advbatcfg_PropertyChanged;
                    }
                    break;
            }
            OnPropertyChanged("BatteryCollectionInView");
        }

        private void Advbatcfg_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property name other than these four leaves the flag unchanged.
            switch (e.PropertyName)
            {
                case "BODHr":
                case "BODmn":
                case "WPhr":
                case "WPmn":
                    
                    IsDataModified = true;
                    break;
            }
        }

        /// <summary>
        /// Set by edits to hooked rows and cleared only by Revert in this class.
        /// </summary>
        private bool _isDataModified;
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
        /// Exceptions are shown as an alert and not rethrown, so the caller gets no failure signal.
        /// </summary>
        public void Commit()
        {
            try
            {
                int i;
                for (i = 0; i < BatteryCollectionInView.Count; i++)
                {
                    var advbat = BatteryCollectionInView.ElementAt(i);
                }
                Debug.Print("Boot Order Edits Commited");
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
        }


        public void ValidateAndChangeBatteryCollection()
        {
            // Positions of rows with a null BeginingOfDay, gathered in ascending order.
            var invalidCollection = new List<int>();
            string invaliditemValue=null;
            int i = 0;
            if (BatteryCollectionInView.Count > 0)
            {
                foreach(var invaliditem in BatteryCollectionInView)
                {
                    if (invaliditem.BeginingOfDay == null)
                    {
                        // Overwritten on each invalid row, so the alert names only the last one
                        // found. If every invalid row has a null DayName, no alert is shown and
                        // nothing is removed.
                        invaliditemValue = invaliditem.DayName;
                        invalidCollection.Add(i);
                    }
                    i++;
                }
            }
            if (invaliditemValue != null)
            {
                // Rows are removed only when the alert returns OK; any other result leaves them in
                // place.
                if (App.Instance.ShowWindowAlertFormat("L_Invalid", invaliditemValue) == MessageBoxResult.OK)
                {
                    // The LINQ Reverse yields the indices from highest to lowest without
                    // reordering the list, so each removal leaves the lower positions still
                    // pointing at their rows. Example: invalid rows at 1 and 3 are removed as 3,
                    // then 1.
                    foreach (int z in invalidCollection.Reverse<int>())
                    {
                        BatteryCollectionInView.RemoveAt(z);
                    }
                }
            }
        }

        /// <summary>
        /// Clones are added instead of the saved rows, so the backup stays intact and can be
        /// restored again.
        /// </summary>
        public void Revert()
        {

            if (_AdvBattCfgCollectionBeforeEdit != null)
            {
                BatteryCollectionInView.Clear();
                _AdvBattCfgCollectionBeforeEdit.ForEach(item =>
                {
                    BatteryCollectionInView.Add(item.Clone());
                });
            }
            // Cleared even when no backup exists.
            IsDataModified = false;
            Debug.Print("Boot Order Edits Reverted");
        }
    }
}
