using CCTK.DataClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Data;
using ControlLibrary.MVVM;

namespace CCTK.ViewModels
{
    /// <summary>
    /// The viewmodel for the peak shift settings.
    /// </summary>
    public class PeakShiftViewModel : ViewModelBase
    {
        /// <summary>
        /// The viewsource over the peak shift configurations.
        /// </summary>
        public CollectionViewSource PeakShiftCollectionViewSource { set; get; }
        public ObservableCollection<PeakShiftConfig> PeakShiftCollectionInView { set; get; }
        private List<PeakShiftConfig> _PeakShiftCollectionBeforeEdit;
        private bool _peakShiftMode;
        public bool PeakShiftMode
        {
            get { return _peakShiftMode; }
            set { _peakShiftMode = value; OnPropertyChanged(nameof(PeakShiftMode)); }
        }
        private bool _isInEditMode;
        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                _isInEditMode = value;
                OnPropertyChanged(nameof(IsInEditMode));
            }
        }
        private bool _applyAllSettings;

        public bool ApplyAllSettings
        {
            get { return _applyAllSettings; }
            set { _applyAllSettings = value; OnPropertyChanged(nameof(ApplyAllSettings)); }
        }

        /// <summary>
        /// Constructs the <see cref="PeakShiftViewModel"/> object.
        /// </summary>
        public PeakShiftViewModel()
        {
            PeakShiftCollectionInView = new ObservableCollection<PeakShiftConfig>();
            OnPropertyChanged(nameof(PeakShiftCollectionInView));
            PeakShiftCollectionViewSource = new CollectionViewSource();
            PeakShiftCollectionViewSource.Source = PeakShiftCollectionInView;
            OnPropertyChanged(nameof(PeakShiftCollectionViewSource));
            ViewModelPropertyChangeHandler.RegisterHandler("IsInEditMode", OnIsEditModeChanged);
            PeakShiftCollectionInView.CollectionChanged += PeakShiftCollectionInView_CollectionChanged;
        }

        private void OnIsEditModeChanged(object sender)
        {
            // check if it is in edit mode and data is not modified
            // this is to ensure the initial data is backed up correctly.
            Debug.Print("IsEnableMode: {0}", _isInEditMode);
            if (_isInEditMode && !IsDataModified)
            {
                _PeakShiftCollectionBeforeEdit = new List<PeakShiftConfig>();
                foreach (var item in PeakShiftCollectionInView)
                {
                    _PeakShiftCollectionBeforeEdit.Add(item.Clone());
                }
                Debug.Print("Current State Backup Created");
            }
            else
            {
                Debug.Print("State Backup Left Alone");
            }
        }
        private void PeakShiftCollectionInView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add event handlers for new items
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (PeakShiftConfig peakshiftcfg in e.NewItems)
                {
                    peakshiftcfg.PropertyChanged += Peakshiftcfg_PropertyChanged;
                }
            }

            // Trigger property changed  to update UI 
            OnPropertyChanged(nameof(PeakShiftCollectionInView));
        }
        private void Peakshiftcfg_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(PeakShiftConfig.StartHr):
                case nameof(PeakShiftConfig.StartMn):
                case nameof(PeakShiftConfig.EndHr):
                case nameof(PeakShiftConfig.EndMn):
                case nameof(PeakShiftConfig.ChargeStartHr):
                case nameof(PeakShiftConfig.ChargeStartMn):
                    IsDataModified = true;
                    break;
               
                default:
                    break;
            }
        }
        private bool _isDataModified;
        public bool IsDataModified
        {
            get { return _isDataModified; }
            set
            {
                _isDataModified = value;
                OnPropertyChanged(nameof(IsDataModified));
            }
        }

        /// <summary>
        /// Run when the edits are commited. Checks the times of each entry and reverts the edits if any entry is invalid.
        /// </summary>
        public void Commit()
        {

            try
            {
                List<int> invalidTimes = new List<int>();
                for (int i = 0; i < PeakShiftCollectionInView.Count; i++)
                {
                    PeakShiftConfig peakShiftCfg = PeakShiftCollectionInView.ElementAt(i);
                    if (int.Parse(CombineTime(peakShiftCfg.EndHr, peakShiftCfg.EndMn)) < int.Parse(CombineTime(peakShiftCfg.StartHr, peakShiftCfg.StartMn))
                        || int.Parse(CombineTime(peakShiftCfg.ChargeStartHr, peakShiftCfg.ChargeStartMn)) < int.Parse(CombineTime(peakShiftCfg.StartHr, peakShiftCfg.StartMn))
                        || int.Parse(CombineTime(peakShiftCfg.ChargeStartHr, peakShiftCfg.ChargeStartMn)) < int.Parse(CombineTime(peakShiftCfg.EndHr, peakShiftCfg.EndMn)))
                    {
                        invalidTimes.Add(i+1);
                    }
                }
                if (invalidTimes.Count > 0)
                {
                    //prompt an alert that some data is invalid
                    string sListInvalid = null;
                    foreach (int invalidtime in invalidTimes)
                    {
                        sListInvalid += System.Convert.ToString(invalidtime);
                        sListInvalid += ",";
                    }
                    if (sListInvalid != null)
                    { 
                        sListInvalid = sListInvalid.TrimEnd(',');
                    }
                    App.Instance.ShowWindowAlertFormat("L_error", sListInvalid);
                    //revert back to original value
                    Revert();

                }
#if DEBUG
                Debug.Print("Boot Order Edits Commited");
#endif
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
            }
           
        }
        public string CombineTime(string hr, string mn)
        {
            return hr + mn;
        }

        /// <summary>
        /// Executed if the edits are discarded. Reverts the collection to the backup and clears the flag.
        /// </summary>
        public void Revert()
        {
            if (_PeakShiftCollectionBeforeEdit != null)
            {
                PeakShiftCollectionInView.Clear();
                _PeakShiftCollectionBeforeEdit.ForEach(item => PeakShiftCollectionInView.Add(item.Clone()));
            }
            IsDataModified = false;
#if DEBUG
            Debug.Print("Boot Order Edits Reverted");
#endif
        }      
    }
}
