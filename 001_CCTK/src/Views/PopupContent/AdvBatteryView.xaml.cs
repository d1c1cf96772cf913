/*
 * Code-behind for a popup that edits per-battery charge settings held by the shared battery view
 * model. The constructor binds the view to App.Instance.MainViewModel.BatteryView and puts it in
 * edit mode. The Loaded handler hooks the host window's Closing event so unsaved edits can be
 * confirmed or reverted. Save commits the edits and sets DialogResult true, which lets the close
 * skip the discard prompt. The selection and checkbox handlers find named controls in mainGrid
 * and, when apply-to-all is checked, copy the selected tab's times to every battery.
 */
using Torritix.Clarity.Controls;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Xaml;
using CCTK.DataClasses;
using CCTK.UtilityClasses;
using CCTK.ViewModels;
using ControlLibrary.Controls;
using System.Windows.Threading;

namespace CCTK.Views.PopupContent
{
    public partial class AdvBatteryView : UserControl
    {
        #region Private Members

        private AdvBatteryViewModel _viewmodel;
        private Window _window;
        private bool _isLoaded;
        private DispatcherTimer dispatcherTimer = new DispatcherTimer();
        private int timerTickCount = 0;

        #endregion

        #region Constructor

        public AdvBatteryView()
        {
            this.InitializeComponent();
            // Outside the designer, the view model is taken from the running app; in design mode
            // no view model is set, so _viewmodel stays null.
            if (!((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue))
            {
                if (App.Instance.MainViewModel != null)
                {                    
                        _viewmodel = App.Instance.MainViewModel.BatteryView;
                        this.DataContext = _viewmodel;
                    _viewmodel.IsInEditMode = true;
                }               
               
            }
            this.Loaded += AdvBattCfgView_Loaded;
        }

        private void AdvBattCfgView_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded more than once, for example when the control is re-added to the
            // tree; the flag keeps the Closing handler from being attached twice.
            if (_isLoaded) return;
            // Clears the modified flag on open, so only edits made in this session trigger the
            // discard prompt.
            if (_viewmodel != null) { _viewmodel.IsDataModified = false; }
            if (!((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue))
            {
                _window = Window.GetWindow(this);
                _window.Closing += new System.ComponentModel.CancelEventHandler(AdvBattCfgView_Closing);
            }
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            _isLoaded = true;
            _tabControl.SelectedIndex = 0;
            new DynamicButtonSizeChange(ref uiSaveButton, ref uiCancelButton);
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (++timerTickCount == 7)
            {
                dispatcherTimer.Stop();
                timerTickCount = 0;
            }
        }

        private void AdvBattCfgView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool dialogs = false;

            if (_window != null)
            {
                // DialogResult is true only after OnSaveBootOrder, so a saved window closes
                // without asking.
                if (_window.DialogResult != null && _window.DialogResult.HasValue)
                    dialogs = _window.DialogResult.Value;
            }
           
            if ((_viewmodel.IsDataModified == true) && (dialogs == false))
            {
                // If the alert returns false, the close is cancelled and the edits are kept;
                // otherwise the window closes and the view model's Revert runs.
                e.Cancel = !App.Instance.ShowChangesWillBeLostAlert("L_AdvBatteryCfg_Ask_DiscardCurrentChanges", _window);

                if (e.Cancel == false)
                {
                    _viewmodel.Revert();
                }
            }
        }

        #endregion
        private void BatteryCollectionInView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }



        private void OnSaveBootOrder(object sender, RoutedEventArgs e)
        {
            // Commit runs before the flag is cleared and DialogResult is set, because setting
            // DialogResult closes the window and raises Closing, which reads IsDataModified.
            _viewmodel.Commit();
            _viewmodel.IsDataModified = false;
            _window.DialogResult = true;
        }
        private void savechanges()
        {
        }
        /// <summary>
        /// Depth-first search of the visual tree for the first descendant of type T whose Name
        /// equals childName, or the first T at all when childName is null or empty. A child of type
        /// T with a different name is skipped, and its own children are not searched. Returns null
        /// when parent is null or nothing matches.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
              where T : DependencyObject
        {
            if (parent == null) return null;

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                if (!(child is T))
                {
                    //recursively drill down the tree
                    foundChild = FindChild<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child.
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    // If the child's name is set for search
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    // child element found.
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }

        private void OnPluggedInSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Torritix_ComboBox normalcombobox = (Torritix_ComboBox)FindChild<Torritix_ComboBox>(mainGrid,"NormalPowerChargeComboBox");
            
            // When the normal-power box has no selection but has items, the last item is chosen;
            // with 3 items, SelectedIndex becomes 2, and the warning is then shown.
            if (normalcombobox != null && normalcombobox.SelectedIndex == -1 && normalcombobox.Items.Count >0)
            {
                normalcombobox.SelectedIndex = normalcombobox.Items.Count-1;
                showWarningMessage();
            }

            Torritix_CheckBox toggleButton = (Torritix_CheckBox)FindChild<Torritix_CheckBox>(mainGrid, "ApplyToAllCheckBox");

            if (toggleButton.IsChecked == true) { applyToAll(); }
        }

        private void OnNormalPowerChargeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Torritix_CheckBox toggleButton = (Torritix_CheckBox)FindChild<Torritix_CheckBox>(mainGrid, "ApplyToAllCheckBox");

            if (toggleButton.IsChecked == true) { applyToAll(); }
        }

        private void OnRestoreDefaultsClick(object sender, RoutedEventArgs e)
        {
            // Resets every battery to the default start time and work period, and marks the data
            // as modified so the close prompt and save apply.
            foreach (AdvBatChrgCfg config in this._viewmodel.BatteryCollectionInView)
            {
                config.BeginingOfDay = "08:00";
                config.WorkPeriod = "10:00";
            }
            _viewmodel.IsDataModified = true;
        }


        private void _tabControl_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void applyToAll()
        {
            // Uses the selected tab as the source, so tab order must match the order of
            // BatteryCollectionInView.
            if (_tabControl.SelectedIndex != -1)
            {
                // Guards the index; with 2 batteries and tab index 2, nothing is copied.
                if (_viewmodel.BatteryCollectionInView.Count > _tabControl.SelectedIndex)
                {
                    // For example, with tab 1 selected and 3 batteries, entry 1's BeginingOfDay
                    // and WorkPeriod are written to entries 0, 1 and 2.
                    AdvBatChrgCfg tgtconfig = _viewmodel.BatteryCollectionInView.ElementAt(_tabControl.SelectedIndex);

                    foreach (AdvBatChrgCfg config in _viewmodel.BatteryCollectionInView)
                    {
                        config.BeginingOfDay = tgtconfig.BeginingOfDay;
                        config.WorkPeriod = tgtconfig.WorkPeriod;
                    }
                    _viewmodel.IsDataModified = true;
                }
            }
        }

        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            // Reads the checkbox again instead of using the sender, so the copy runs only while
            // ApplyToAllCheckBox is checked.
            Torritix_CheckBox toggleButton = (Torritix_CheckBox)FindChild<Torritix_CheckBox>(mainGrid, "ApplyToAllCheckBox");

            if (toggleButton.IsChecked == true)
            { applyToAll(); }           
        }

        private void showWarningMessage()
        {
            // The alert is shown only while MainViewModel.advbatterychgdialog is false.
            if (MainViewModel.advbatterychgdialog == false)
            {  App.Instance.ShowWindowAlert("L_AdbBattery_Warning", MessageBoxButton.OK, MessageBoxImage.Question, 2); }

        }

    }
}
