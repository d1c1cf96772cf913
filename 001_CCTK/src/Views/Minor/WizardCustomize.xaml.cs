/*
 * A wizard customization view that binds to the application's shared MainViewModel and sends user
 * actions to it: boot order editing, password editing, stepping through search hits and switching
 * into edit mode. Most view-model calls are wrapped so that exceptions appear as window alerts. A
 * handler on the options collection keeps the grid columns' DataContext in step with the view
 * whenever that collection changes.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CCTK.ViewModels;
using ControlLibrary;
using CCTK.DataClasses;
using ControlLibrary.Controls.TorritixDataGrid;

namespace CCTK.Views.Minor
{
    /// <summary>
    /// Interaction logic for WizardCustomize.xaml
    /// </summary>
    public partial class WizardCustomize : UserControl
    {
        //data fields
        private MainViewModel _viewmodel = null;

        public WizardCustomize()
            : base()
        {
            InitializeComponent();
            if (!((bool)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue))
            {
                if (App.Instance.MainViewModel != null)
                {
                    _viewmodel = App.Instance.MainViewModel;
                    this.DataContext = _viewmodel;

                    // DataGrid columns are not part of the visual tree and do not inherit
                    // DataContext, so it is pushed onto them whenever the options collection
                    // changes.
                    _viewmodel.OptionsCollectionInView.CollectionChanged += new NotifyCollectionChangedEventHandler(OptionsCollection_CollectionChanged);
                }
            }
        }

        void OptionsCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (DataGridColumn aCol in uiDataGrid.Columns)
            {
                aCol.SetValue(DataContextProperty, this.DataContext);
            }
        }

        /// <summary>
        /// After the edit attempt, even one that threw, the clicked option is updated from the boot
        /// order count: more than zero entries gives the boot list text and marks it for export,
        /// while zero gives the "not specified" text and turns export off.
        /// </summary>
        private void OnClickBootorderLink(object sender, RoutedEventArgs e)
        {
            try
            {
                _viewmodel.EditBootOrder();
            }
            catch (System.Exception exc)
            { App.Instance.ShowWindowAlert(exc); }
            Option currOption = ((FrameworkElement)sender).DataContext as CCTK.DataClasses.Option;
            string boot;
            if (_viewmodel.BootOrderViewModel.BootOrderCollectionInView.Count > 0)
            {
                // TryFindResource returns null for a missing key, so the literal fallback text is
                // used in that case.
                boot = (Application.Current.TryFindResource("L_BootList") as string) ?? "bootlist";
                currOption.ValuetoSet = boot;
                currOption.ShouldBeExported = true;
            }
            else
            {
                string notspec = (Application.Current.TryFindResource("L_NotSpecified") as string) ?? "Not Specified";
                currOption.ValuetoSet = notspec;
                currOption.ShouldBeExported = false;
            }
        }

        private void Password_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Option currOption = ((FrameworkElement)sender).DataContext as CCTK.DataClasses.Option;
            if (currOption != null)
            {
                try
                {
                    _viewmodel.EditPassword(currOption);
                }
                catch (System.Exception exc)
                { App.Instance.ShowWindowAlert(exc); }

            }
        }

        /// <summary>
        /// Enter moves to the next search hit; a false result means the end was reached, and a Yes
        /// answer calls NextSearchItem again with true.
        /// </summary>
        private void uiSearchBox_KeyPress(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                try
                {
                    if (!_viewmodel.NextSearchItem())
                    {
                        MessageBoxResult res = App.Instance.ShowWindowAlert(
                            "L_EndOfSearchListReached",
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question);
                        if (res == MessageBoxResult.Yes)
                        {
                            _viewmodel.NextSearchItem(true);
                        }
                    }
                }
                catch (System.Exception exc)
                { App.Instance.ShowWindowAlert(exc); }
            }
        }

        public void Reset()
        {
            // Resetting takes the headered container out of edit mode.
            this.uiHeaderedContainer.IsInEditMode = false;
        }

        private void uiDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking anywhere on the grid turns on edit mode in the shared view model.
            _viewmodel.IsInEditMode = true;
        }
    }
}
