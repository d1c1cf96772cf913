/*
 * Holds three editable lists of ABI_Keys records (abi, provkey and commkey), each wrapped in a
 * CollectionViewSource for binding, and lets an edit be undone. The handler registered for
 * IsInEditMode copies each list into a snapshot of clones when edit mode is on and IsDataModified
 * is false. Revert later refills the lists from those snapshots and clears IsDataModified. Only
 * AddNew and RemoveAt set IsDataModified here, and both act on the abi list alone. Each list's
 * CollectionChanged raises a property-change notification under that list's property name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Management;
using ControlLibrary.MVVM;
using System.Windows.Data;
using CCTK;
using CCTK.DataClasses;
using Torritix.CCTK.BusinessLogic;
using System.Windows;
using System.Windows.Controls;

namespace CCTK.ViewModels
{
    public class ABIViewModel : ViewModelBase
    {
        /// <summary>
        /// Snapshots are taken when edit mode starts and stay null until then; while a snapshot is
        /// null, Revert leaves the matching list untouched.
        /// </summary>
        private List<ABI_Keys> _abiCollectionBeforeEdit;
        private List<ABI_Keys> _provkeyCollectionBeforeEdit;
        private List<ABI_Keys> _commkeyCollectionBeforeEdit;

        public CollectionViewSource abiCollectionViewSource { get; set; }
        public CollectionViewSource provkeyCollectionSource { get; set; }
        public CollectionViewSource commkeyCollectionSource { get; set; }
        public ObservableCollection<ABI_Keys> provkeyCollectionInView { get; set; }
        public ObservableCollection<ABI_Keys> commkeyCollectionInView { get; set; }
        public ControlLibrary.Controls.Dialog.DialogBox CurrentOpenedDialog;
        public Torritix.Clarity.Controls.Torritix_Window _mainWindow;
        public ObservableCollection<ABI_Keys> abiCollectionInView { get; set; }

        public Torritix.Clarity.Controls.Torritix_Window mainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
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

        /// <summary>
        /// Set by AddNew and RemoveAt and cleared by Revert. While it is true, entering edit mode
        /// keeps the existing snapshots instead of replacing them.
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

        public ABIViewModel()
        {
            abiCollectionInView = new ObservableCollection<ABI_Keys>();
            provkeyCollectionInView = new ObservableCollection<ABI_Keys>();
            commkeyCollectionInView = new ObservableCollection<ABI_Keys>();
            OnPropertyChanged("abiCollectionInView");
            OnPropertyChanged("provkeyCollectionInView");
            OnPropertyChanged("commkeyCollectionInView");

            abiCollectionViewSource = new CollectionViewSource();
            provkeyCollectionSource = new CollectionViewSource();
            commkeyCollectionSource = new CollectionViewSource();
            // The view sources point at the same collection instances created above, so later
            // Clear and Add calls show through them without resetting Source.
            abiCollectionViewSource.Source = abiCollectionInView;
            provkeyCollectionSource.Source = provkeyCollectionInView;
            commkeyCollectionSource.Source = commkeyCollectionInView;
            OnPropertyChanged("abiCollectionViewSource");
            OnPropertyChanged("provkeyCollectionSource");
            OnPropertyChanged("commkeyCollectionSource");

            // Snapshots are built only in this handler, so the lists must be filled before
            // IsInEditMode is set to true if the snapshot is to hold their contents.
            ViewModelPropertyChangeHandler.RegisterHandler("IsInEditMode", OnIsInEditModeChanged);
            

            // Subscribed after the constructor's own notifications, so only later changes to the
            // lists raise these extra notifications.
            abiCollectionInView.CollectionChanged += abiCollectionInView_CollectionChanged;
            provkeyCollectionInView.CollectionChanged += provkeyCollectionInView_CollectionChanged;
            commkeyCollectionInView.CollectionChanged += commkeyCollectionInView_CollectionChanged;
        }

        private void OnIsInEditModeChanged(object sender)
        {
            // Example: with IsDataModified false, turning edit mode on with three abi rows stores
            // three clones. Turning it on again after AddNew (IsDataModified now true) keeps those
            // three, so Revert returns to the state before the first edit. Turning edit mode off
            // changes nothing, because IsInEditMode is then false.
            if (IsInEditMode && !IsDataModified)
            {
                _abiCollectionBeforeEdit = new List<ABI_Keys>();
                foreach (ABI_Keys item in abiCollectionInView)
                    _abiCollectionBeforeEdit.Add(item.Clone());
            }
            if (IsInEditMode && !IsDataModified)
            {
                _provkeyCollectionBeforeEdit = new List<ABI_Keys>();
                foreach (ABI_Keys item in provkeyCollectionInView)
                    _provkeyCollectionBeforeEdit.Add(item.Clone());
            }
            if (IsInEditMode && !IsDataModified)
            {
                _commkeyCollectionBeforeEdit = new List<ABI_Keys>();
                foreach (ABI_Keys item in commkeyCollectionInView)
                    _commkeyCollectionBeforeEdit.Add(item.Clone());
            }
        }

  

        /// <summary>
        /// Each Add or Remove raises one notification, and that includes every step of Revert's
        /// Clear-then-Add refill.
        /// </summary>
        private void abiCollectionInView_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("abiCollectionInView");
        }
        private void provkeyCollectionInView_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("provkeyCollectionInView");
        }
        private void commkeyCollectionInView_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("commkeyCollectionInView");
        }

        private void ABI_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public void Revert()
        {
            if (_abiCollectionBeforeEdit != null)
            {
                abiCollectionInView.Clear();
                // The snapshot's own objects are put back, not new clones, so edits made to these
                // rows after a revert also change what a later Revert would restore.
                _abiCollectionBeforeEdit.ForEach(item =>
                {
                    abiCollectionInView.Add(item);
                });
                
            }
            // IsDataModified is cleared even when no snapshot exists, which leaves the list as it
            // was but the flag false.
            this.IsDataModified = false;
            if (_provkeyCollectionBeforeEdit != null)
            {
                provkeyCollectionInView.Clear();
                _provkeyCollectionBeforeEdit.ForEach(item =>
                {
                    provkeyCollectionInView.Add(item);
                });
                
            }
            this.IsDataModified = false;
            if (_commkeyCollectionBeforeEdit != null)
            {
                commkeyCollectionInView.Clear();
                _commkeyCollectionBeforeEdit.ForEach(item =>
                {
                    commkeyCollectionInView.Add(item);
                });
                
            }
            this.IsDataModified = false;
        }

        #region Modify Table Data

        /// <summary>
        /// The new row has every listed string property set to String.Empty rather than null.
        /// </summary>
        public void AddNew()
        {
            var newKey = new ABI_Keys()
            {
                keyType = String.Empty, provOperation = String.Empty, privatekey = String.Empty,certificate = String.Empty,
                privatekeypass = String.Empty, issuerName = String.Empty, validFrom = String.Empty, validTill = String.Empty
            };
            this.abiCollectionInView.Add(newKey);
            this.IsDataModified = true;
        }

        /// <summary>
        /// index must lie within the abi list. Otherwise ObservableCollection.RemoveAt throws
        /// ArgumentOutOfRangeException before IsDataModified is set.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.abiCollectionInView.RemoveAt(index);
            this.IsDataModified = true;
        }

        #endregion
    }
}
