/*
 * Code-behind for a peak shift configuration popup. It binds to the view model held by the
 * application's main view model and puts it in edit mode. On first load it hooks the host window's
 * Closing event so that unsaved edits either prompt for discard or are reverted. Three combo boxes
 * (on battery, plugged in, normal power charge) are kept ordered by selected index, battery ≤
 * plugged in ≤ normal charge, whenever all three were last changed on the same tab. When the
 * apply-to-all box is checked, the current tab's times are copied to every configuration. Saving
 * commits and sets DialogResult to true, which the Closing handler reads so it skips the discard
 * prompt.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Resources;
using System.Linq;
using System.Diagnostics;
using System.Windows.Threading;
using System.ComponentModel;
using CCTK.ViewModels;
using CCTK.DataClasses;
using Torritix.Clarity.Controls;
using ControlLibrary.Controls;
using CCTK.UtilityClasses;

namespace CCTK.Views.PopupContent
{
    public partial class PeakshiftView : UserControl
    {
        /// <summary>
        /// Stays null in the designer or when the main view model is missing; the Closing, save,
        /// restore and apply-to-all paths dereference it without checking.
        /// </summary>
        private PeakShiftViewModel _viewmodel = null;
        /// <summary>
        /// Ticks once per second once configured in the Loaded handler, and stops itself after
        /// seven ticks.
        /// </summary>
        DispatcherTimer dispatcherTimer = new DispatcherTimer();
        ObservableCollection<String> possibleTime = new ObservableCollection<String>();
        
        /// <summary>
        /// Host window, captured on load; used for the Closing hook, for setting DialogResult on
        /// save and as the owner of the discard alert.
        /// </summary>
        private Window _window = null;
        /// <summary>
        /// WPF can raise Loaded more than once, for example when the control is re-added to the
        /// visual tree, so this guard keeps event handlers from being attached twice.
        /// </summary>
        private bool _isLoaded = false;

        /// <summary>
        /// Tab index recorded by the battery, plugged-in and normal-charge handlers respectively.
        /// Ordering is enforced only when all three match. All start at 0, so edits on tab 0 are
        /// checked at once. Switching to tab 2 and changing battery sets this to 2 while the others
        /// stay 0, so no adjustment happens until the other two handlers have also run on tab 2.
        /// </summary>
        int currIdxFirst;
        int currIdxSecond;
        int currIdxThird;
        /// <summary>
        /// Counts ticks since the timer started; reset to 0 when it reaches 7.
        /// </summary>
        int timerTickCount;       

        public PeakshiftView()
        {
            InitializeComponent();


            // The default value of IsInDesignModeProperty is true only in a designer, so the
            // runtime view model is wired up only in the running application.
            if ((!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue) && (App.Instance.MainViewModel != null))
            {
                _viewmodel = App.Instance.MainViewModel.peakshiftviewmodel;

                this.DataContext = _viewmodel;

                _viewmodel.IsInEditMode = true;
            }

            this.Loaded += new RoutedEventHandler(PeakshiftcfgView_Loaded);

        }
        private void PeakshiftcfgView_Loaded(object sender, RoutedEventArgs e)
        {
            // Repeated Loaded events do nothing after the first.
            if (_isLoaded)
            {
                return;
            }

            if (_viewmodel != null)
            {
                // Clears the modified flag on first load, so the closing prompt only reflects
                // edits made while the popup is open.
                _viewmodel.IsDataModified = false;
            }

            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                // Window.GetWindow returns the window that hosts this control; its Closing event
                // drives the discard prompt.
                _window = Window.GetWindow(this);
                _window.Closing += PeakshiftcfgView_Closing;
            }

            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            // One-second interval, so seven ticks span about seven seconds.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);

            _isLoaded = true;

            // Always opens on the first tab.
            _tabControl.SelectedIndex =0;            

            new DynamicButtonSizeChange(ref uiSaveButton, ref uiCancelButton);

        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            timerTickCount++;

            if (timerTickCount == 7)
            {
                // Stopping and resetting here means a later Start counts seven ticks again from
                // zero.
                dispatcherTimer.Stop();
                timerTickCount = 0;                
            }
        }


        private void PeakshiftcfgView_Closing(object sender, CancelEventArgs e)
        {
            // DialogResult is a nullable bool; only an explicit true counts as confirmed, and null
            // or false both leave this false.
            bool windowResult = false;

            if (_window != null)
            {
                if (_window.DialogResult != null)
                {
                    windowResult = (bool)_window.DialogResult;
                }
            }

            //if OK click from root then don't ask for discard changes
            if (_viewmodel.IsDataModified && !windowResult)
            {
                // Cancels closing when the alert returns false, keeping the edits and the window
                // open; otherwise the view model is reverted before the window closes.
                e.Cancel = !App.Instance.ShowChangesWillBeLostAlert("L_Peak_Shift_Cfg_Ask_DiscardCurrentChanges", _window);

                if (!e.Cancel)
                {
                    _viewmodel.Revert();
                }
            }
        }

        private void PeakShiftCollectionInView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private void OnSaveBootOrder(object sender, RoutedEventArgs e)
        {
            // Order matters: the modified flag is cleared and DialogResult is set to true, which
            // closes the modal window. The Closing handler then sees true and skips the prompt.
            _viewmodel.Commit();
            _viewmodel.IsDataModified = false;
            _window.DialogResult = true;
        }

        private void SaveClick(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Depth-first search of the visual tree. It returns the first descendant of type T whose
        /// Name equals childName, or the first T found if childName is null or empty, and null if
        /// parent is null or nothing matches. A child of type T with the wrong name is not searched
        /// further, so a matching T nested inside another T is not found.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
           where T : DependencyObject
        {

            if (parent == null)
            {
                return null;
            }

            T foundChild = default(T);

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < childrenCount; i++)
            {

                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                if (!(child is T))
                {

                    foundChild = FindChild<T>(child, childName);

                    if (foundChild != null)
                        break;

                }
                else if (!string.IsNullOrEmpty(childName))
                {

                    var frameworkElement = child as FrameworkElement;

                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {

                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {

                    foundChild = (T)child;
                    break;
                }
            }
            return foundChild;
        }

        private void OnBatteryComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Battery changed: raises plugged-in and normal charge so neither is below battery.
            // For example, battery 5 and plugged-in 3 sets plugged-in to 5 and shows the warning.
            // Each SelectedIndex assignment raises that box's own handler, which checks the order
            // again.
            Torritix_ComboBox compBatteryComboBox = (Torritix_ComboBox)sender;
            Torritix_ComboBox compPluggedInComboBox = FindChild<Torritix_ComboBox>(this.mainGrid, "PluggedInComboBox");
            Torritix_ComboBox compNormalPowerChargeComboBox = FindChild<Torritix_ComboBox>(this.mainGrid, "NormalPowerChargeComboBox");

            if (compPluggedInComboBox == null || compBatteryComboBox == null || compNormalPowerChargeComboBox == null)
                return;


            // Nothing is adjusted while any box has no selection, as during initial binding.
            if (compPluggedInComboBox.SelectedIndex == -1 || compNormalPowerChargeComboBox.SelectedIndex == -1 || compBatteryComboBox.SelectedIndex == -1)
                return;


            // Records the tab this box was changed on; see the three tab index fields.
            currIdxFirst = _tabControl.SelectedIndex;

            if (currIdxFirst == currIdxSecond && currIdxSecond == currIdxThird)
            {
                if (compPluggedInComboBox.SelectedIndex < compBatteryComboBox.SelectedIndex)
                {                    
                        compPluggedInComboBox.SelectedIndex = compBatteryComboBox.SelectedIndex;
                        showWarningMessage();
                    
                }

                if (compNormalPowerChargeComboBox.SelectedIndex < compBatteryComboBox.SelectedIndex)
                {
                    compNormalPowerChargeComboBox.SelectedIndex = compBatteryComboBox.SelectedIndex;
                    showWarningMessage();
                }

            }

            // With apply-to-all checked, any change on the current tab is copied to all
            // configurations.
            Torritix_CheckBox compApplyToAllCheckBox = FindChild<Torritix_CheckBox>(this.mainGrid, "ApplyToAllCheckBox");

            if (compApplyToAllCheckBox.IsChecked.GetValueOrDefault(false) == true )
            {                
                applyToAll();
            }

            
        }

        private void OnPluggedInSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Torritix_ComboBox compBatteryComboBox = FindChild<Torritix_ComboBox>(this.mainGrid, "OnBatteryComboBox");
            // Plugged in changed: lowers battery to plugged-in if it is higher, and raises normal
            // charge to plugged-in if it is lower.
            Torritix_ComboBox compPluggedInComboBox = (Torritix_ComboBox)sender;
            Torritix_ComboBox compNormalPowerChargeComboBox = FindChild<Torritix_ComboBox>(this.mainGrid, "NormalPowerChargeComboBox");

            if (compBatteryComboBox == null || compPluggedInComboBox == null || compNormalPowerChargeComboBox == null)
                return;

            if (compBatteryComboBox.SelectedIndex == -1 || compNormalPowerChargeComboBox.SelectedIndex == -1 || compPluggedInComboBox.SelectedIndex == -1)
                return;

            // Records the tab this box was changed on.
            currIdxSecond = _tabControl.SelectedIndex;

            if (currIdxFirst == currIdxSecond && currIdxSecond == currIdxThird)
            {

                if (compBatteryComboBox.SelectedIndex > compPluggedInComboBox.SelectedIndex)
                {
                        compBatteryComboBox.SelectedIndex = compPluggedInComboBox.SelectedIndex;
                        showWarningMessage();
                    
                }

                if (compNormalPowerChargeComboBox.SelectedIndex < compPluggedInComboBox.SelectedIndex)
                {
                    compNormalPowerChargeComboBox.SelectedIndex = compPluggedInComboBox.SelectedIndex;
                    showWarningMessage();
                }

            }

            Torritix_CheckBox compApplyToAllCheckBox = FindChild<Torritix_CheckBox>(this.mainGrid, "ApplyToAllCheckBox");

            if (compApplyToAllCheckBox.IsChecked.GetValueOrDefault(false) == true)
            {                
                applyToAll();
            }
        }

        private void OnNormalPowerChargeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Torritix_ComboBox compBatteryComboBox = FindChild<Torritix_ComboBox>(this.mainGrid, "OnBatteryComboBox");
            Torritix_ComboBox compPluggedInComboBox = FindChild<Torritix_ComboBox>(this.mainGrid, "PluggedInComboBox");
            // Normal charge changed: lowers both battery and plugged-in to normal charge when they
            // exceed it, so normal charge stays the largest of the three.
            Torritix_ComboBox compNormalPowerChargeComboBox = (Torritix_ComboBox)sender;

            if (compBatteryComboBox == null || compNormalPowerChargeComboBox == null || compPluggedInComboBox == null)
                return;

            if (compBatteryComboBox.SelectedIndex == -1 || compPluggedInComboBox.SelectedIndex == -1 || compNormalPowerChargeComboBox.SelectedIndex == -1)
                return;            

            // Records the tab this box was changed on.
            currIdxThird = _tabControl.SelectedIndex;

            if (currIdxFirst == currIdxSecond && currIdxSecond == currIdxThird)
            {

                if (compBatteryComboBox.SelectedIndex > compNormalPowerChargeComboBox.SelectedIndex)
                {

                        compBatteryComboBox.SelectedIndex = compNormalPowerChargeComboBox.SelectedIndex;
                        showWarningMessage();
                    
                }

                if (compPluggedInComboBox.SelectedIndex > compNormalPowerChargeComboBox.SelectedIndex)
                {
                    compPluggedInComboBox.SelectedIndex = compNormalPowerChargeComboBox.SelectedIndex;
                    showWarningMessage();
                }                 

            }

            Torritix_CheckBox compApplyToAllCheckBox = FindChild<Torritix_CheckBox>(this.mainGrid, "ApplyToAllCheckBox");

            if (compApplyToAllCheckBox.IsChecked.GetValueOrDefault(false) == true)
            {                
                applyToAll();
            }

        }

        /// <summary>
        /// Returns false if any box cannot be found, and true when any box has no selection.
        /// Otherwise it alerts and returns false on the first ordering rule broken: plugged-in
        /// below battery, normal charge below battery, or normal charge below plugged-in.
        /// </summary>
        private bool ValidateTime()
        {
            Torritix_ComboBox compBatteryComboBox = FindChild<Torritix_ComboBox>(this.mainGrid, "OnBatteryComboBox");
            Torritix_ComboBox compPluggedInComboBox = FindChild<Torritix_ComboBox>(this.mainGrid, "PluggedInComboBox");
            Torritix_ComboBox compNormalPowerChargeComboBox = FindChild<Torritix_ComboBox>(this.mainGrid, "NormalPowerChargeComboBox");

            if (compBatteryComboBox == null || compPluggedInComboBox == null || compNormalPowerChargeComboBox == null)
                return false;

            if (compBatteryComboBox.SelectedIndex == -1 || compPluggedInComboBox.SelectedIndex == -1 || compNormalPowerChargeComboBox.SelectedIndex == -1)
                return true;


            if (compPluggedInComboBox.SelectedIndex < compBatteryComboBox.SelectedIndex)
            {
                App.Instance.ShowWindowAlert("L_error2");
                return false;
            }
            if (compNormalPowerChargeComboBox.SelectedIndex < compBatteryComboBox.SelectedIndex)
            {
                App.Instance.ShowWindowAlert("L_error2");
                return false;
            }
            if (compNormalPowerChargeComboBox.SelectedIndex < compPluggedInComboBox.SelectedIndex)
            {
                App.Instance.ShowWindowAlert("L_error2");
                return false;
            }

            return true;
        }

        //restore defaults buttonclicked
        private void OnRestoreDefaultsClick(object sender, RoutedEventArgs e)
        {
            // Resets all three time fields of every configuration to the same value, then marks
            // the data modified so closing without saving prompts.
            foreach(PeakShiftConfig peakShiftConfig in _viewmodel.PeakShiftCollectionInView)
            {
                peakShiftConfig.Start = "09:30";
                peakShiftConfig.End = "09:30";
                peakShiftConfig.ChargeStart = "09:30";
            }

            _viewmodel.IsDataModified = true;
        }

        private void _tabControl_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Copies Start, End and ChargeStart from the configuration at the selected tab index to
        /// every configuration, itself included. It does nothing when no tab is selected or the
        /// index is beyond the collection's count, and then the modified flag is left unchanged.
        /// </summary>
        private void applyToAll()
        {
            int num = _tabControl.SelectedIndex;

            if (num != -1 && _viewmodel.PeakShiftCollectionInView.Count > num)
            {
                PeakShiftConfig dtChanged = _viewmodel.PeakShiftCollectionInView.ElementAt(num);

                foreach (PeakShiftConfig dt in _viewmodel.PeakShiftCollectionInView)
                {
                    dt.Start = dtChanged.Start;
                    dt.End = dtChanged.End;
                    dt.ChargeStart = dtChanged.ChargeStart;
                }

                _viewmodel.IsDataModified = true;
            }
           
        }

        /// <summary>
        /// Checking apply-to-all immediately copies the current tab's times to all configurations.
        /// </summary>
        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            Torritix_CheckBox compApplyToAllCheckBox = FindChild<Torritix_CheckBox>(this.mainGrid, "ApplyToAllCheckBox");

            if (compApplyToAllCheckBox.IsChecked.GetValueOrDefault(false) == true)
            {
                applyToAll();
            }
        }

        private void printAll(string nameHere)
        {
            // Writes the three recorded tab indices to debug output between marker lines.
            Debug.Print("--------------------START-------------------------");
            Debug.Print(currIdxFirst.ToString() + " " + currIdxSecond.ToString() + " " + currIdxThird.ToString());
            Debug.Print("--------------------END-------------------------");
        }
        
        private void showWarningMessage()
        {
            // The warning is suppressed while the static flag on the main view model is true; the
            // enforced adjustment still happens.
            if(!MainViewModel.peakshiftcfgdialog)
                App.Instance.ShowWindowAlert("L_Peak_Shift_Warning", MessageBoxButton.OK, MessageBoxImage.Question, 1);

        }


    }
}
