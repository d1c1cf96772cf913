/*
 * Manages an editable table of ASM probe rows bound through a CollectionViewSource, with change
 * tracking, validation and undo. When IsInEditMode becomes true while IsDataModified is false, a
 * clone of each row is saved, and Revert restores clones of that saved list. Rows added to the
 * collection are watched so that edits to Type, Index or NCUT set IsDataModified; AddNew and
 * RemoveAt set it too. Commit fills in missing Min values, drops rows without a Type, checks each
 * row's NCUT against Min and CMax, and then rejects repeated Type and Index pairs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Management;
using ControlLibrary.MVVM;
using System.Windows.Data;
using CCTK;
using CCTK.DataClasses;
using Torritix.CCTK.BusinessLogic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace CCTK.ViewModels
{
    public class ASMViewModel : ViewModelBase
    {
        /// <summary>
        /// Saved on entry to edit mode and null until then; while it is null, Revert only clears
        /// IsDataModified.
        /// </summary>
        private List<ASM> _asmCollectionBeforeEdit;

        public CollectionViewSource asmCollectionViewSource { get; set; }
        public ObservableCollection<ASM> asmCollectionInView { get; set; }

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

        public ASMViewModel()
        {
            asmCollectionInView = new ObservableCollection<ASM>();
            OnPropertyChanged("asmCollectionInView");
            asmCollectionViewSource = new CollectionViewSource();
            asmCollectionViewSource.Source = asmCollectionInView;
            OnPropertyChanged("asmCollectionViewSource");
            ViewModelPropertyChangeHandler.RegisterHandler("IsInEditMode", OnIsInEditModeChanged);
            // The constructor's notifications above run before this subscription, so from here on
            // each list change also hooks any newly added rows.
            asmCollectionInView.CollectionChanged += asmCollectionInView_CollectionChanged;
        }

        private void OnIsInEditModeChanged(object sender)
        {
            Debug.Print("IsInEditMode: {0}", IsInEditMode);
            // Taking the backup only when nothing is modified keeps the first pre-edit state if
            // edit mode is switched on again with unsaved changes. Leaving edit mode also lands in
            // the else branch.
            if (IsInEditMode && !IsDataModified)
            {

                _asmCollectionBeforeEdit = new List<ASM>();
                foreach (ASM item in asmCollectionInView)
                    _asmCollectionBeforeEdit.Add(item.Clone());
                Debug.Print("Current State Backup Created");
            }
            else
            {
                Debug.Print("State Backup Left Alone");
            }
        }

        private void asmCollectionInView_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add hooks rows, and Clear and Remove do not unhook them. Revert's Adds after
            // its Clear hook each restored clone, so edits made after a revert are still tracked.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (ASM item in e.NewItems)
                    {
                        item.PropertyChanged += ASM_PropertyChanged;
                    }
                    break;
            }
            OnPropertyChanged("asmCollectionInView");
        }

       private void ASM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to Description, Location, Max, Min or CMax leave IsDataModified unchanged.
            switch (e.PropertyName)
            {
                case "Type":
                case "Index":
                case "NCUT":
                    IsDataModified = true;
                    break;
            }
        }

        #region Modify Table Data

        public void AddNew()
        {
            // Every string property starts as String.Empty, so Commit removes this row if its Type
            // is still empty.
            var newProbe = new ASM()
            {
                Description = String.Empty, Type = String.Empty, Index = String.Empty, Location = String.Empty,
                Max = String.Empty, Min = String.Empty, CMax = String.Empty, NCUT = String.Empty
            };
            this.asmCollectionInView.Add(newProbe);
            this.IsDataModified = true;
        }

        /// <summary>
        /// index must lie within the list, or RemoveAt throws before IsDataModified is set.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.asmCollectionInView.RemoveAt(index);
            this.IsDataModified = true;
        }

        #endregion

        /// <summary>
        /// Returns false at the first invalid row after showing its alert, so later rows are not
        /// checked and earlier rows keep any filled-in defaults. An exception is shown as an alert
        /// and the method returns false.
        /// </summary>
        public bool Commit()
        {
            try
            {
                for (int cntr = 0; cntr < asmCollectionInView.Count; cntr++)
                {
                    var getasmColl = asmCollectionInView.ElementAt(cntr);
                    // A missing Min gets a default: 0 when the uppercased Type equals
                    // CCCTKOperations.cooling_device_str, otherwise -999. This runs before the
                    // empty-Type check, so a null Type with an empty Min throws here and ends in
                    // the catch below.
                    if (string.IsNullOrEmpty(getasmColl.Min))
                    {
                        if (getasmColl.Type.ToUpper() == CCCTKOperations.cooling_device_str)
                        {
                            getasmColl.Min = "0";
                        }
                        else
                        {
                            getasmColl.Min = "-999";
                        }
                    }
                    if (string.IsNullOrEmpty(getasmColl.Type))
                    {                      
                        // Rows with no Type are dropped, and cntr steps back so the row that
                        // slides into this index is checked next. Example: for rows A, (empty), B,
                        // removing index 1 moves B to index 1, and cntr goes from 1 to 0 and back
                        // to 1.
                        asmCollectionInView.RemoveAt(cntr);
                        cntr--;
                        continue;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(getasmColl.Index))
                        {
                            
                            App.Instance.ShowWindowAlertFormat("L_ErrorMsg_ASM_Empty_Index", getasmColl.Type);

                            return false;
                        }
                        if (string.IsNullOrEmpty(getasmColl.NCUT))
                        {
                            App.Instance.ShowWindowAlertFormat("L_ErrorMsg_ASM_Empty_Values", getasmColl.Type, getasmColl.Index);                           
                            return false;
                        }
                        int test;
                        // NCUT must be an integer or the text NA in any letter case. A row with NA
                        // skips the remaining CMax and Min checks.
                        if (!int.TryParse(getasmColl.NCUT, out test))
                        {
                            //check if NCUT value is "NA"
                            if (getasmColl.NCUT.ToUpper().CompareTo("NA") == 0)
                                continue;

                            App.Instance.ShowWindowAlertFormat("L_ErrorMsg_ASM_Invalid_Values", getasmColl.Type, getasmColl.Index);
                            return false;
                        }
                        //check if cmax value is "NA"
                        if (getasmColl.CMax.ToUpper().CompareTo("NA") == 0)
                        {
                            //check if NCUT value is "NA"
                            if (getasmColl.NCUT.ToUpper().CompareTo("NA") == 0)
                                continue;

                            // Reaching this alert means CMax is NA. NCUT has already parsed as an
                            // integer by this point, so the NA test on it just above cannot match,
                            // and a CMax of NA with a numeric NCUT is rejected.
                            App.Instance.ShowWindowAlertFormat("L_ErrorMsg_ASM_Invalid_NCUT_Value", getasmColl.Type, getasmColl.Index);
                            return false;
                        }

                        // int.Parse throws FormatException for a non-numeric Min, and the catch
                        // turns that into an alert and a false result. Example: Min -999 with NCUT
                        // 50 passes; Min 0 with NCUT -5 fails.
                        if (int.Parse(getasmColl.NCUT) < int.Parse(getasmColl.Min))
                        {
                            App.Instance.ShowWindowAlertFormat("L_ErrorMsg_ASM_Wrong_Values2", getasmColl.Type, getasmColl.Index);
                            return false;
                        }

                        // With no CMax, only cooling-device rows get an upper bound, and it is
                        // 100. For example, NCUT 120 is rejected and NCUT 100 passes.
                        if (getasmColl.CMax == "")
                        {
                            if (getasmColl.Type.ToUpper() == CCCTKOperations.cooling_device_str
                                && 100 < int.Parse(getasmColl.NCUT))
                            {
                                App.Instance.ShowWindowAlertFormat("L_ErrorMsg_ASM_Wrong_Values3", getasmColl.Type, getasmColl.Index);
                                return false;
                            }
                            continue;
                        }
                        // Otherwise NCUT may not exceed CMax: CMax 40 with NCUT 50 is rejected,
                        // while CMax 50 with NCUT 50 passes. A non-numeric CMax throws and ends in
                        // the catch.
                        if (getasmColl.CMax != "" && int.Parse(getasmColl.CMax) < int.Parse(getasmColl.NCUT))
                        {
                            App.Instance.ShowWindowAlertFormat("L_ErrorMsg_ASM_Wrong_Values", getasmColl.Type, getasmColl.Index);
                            return false;
                        }
                        continue;

                    }
                }

                // Runs only after every row has passed, over the rows left once empty-Type rows
                // are removed. Type and Index are compared with exact, case-sensitive string
                // equality. Two rows with Type X and Index 1 fail the whole commit, while the same
                // Type with different Index values is allowed.
                if (this.asmCollectionInView.GroupBy(item => new { item.Type, item.Index })
                                            .Where(g => g.Count() > 1)
                                            .Select(g => g.Key).Count() > 0)
                {
                    App.Instance.ShowWindowAlertFormat("L_ErrorMsg_ASM_Duplicate_Probes");
                    return false;
                }

                Debug.Print("advsm  save command Commited");
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Clones are added instead of the saved rows, so the backup stays unchanged and Revert can
        /// be repeated. Each Add also hooks the clone's PropertyChanged through the collection
        /// handler.
        /// </summary>
        public void Revert()
        {
            if (_asmCollectionBeforeEdit != null)
            {
                asmCollectionInView.Clear();
                _asmCollectionBeforeEdit.ForEach(item =>
                {
                    asmCollectionInView.Add(item.Clone());
                });
            }
            // Cleared even when no backup exists.
            this.IsDataModified = false;
            Debug.Print("ASM Edits Reverted");
        }
    }
}
