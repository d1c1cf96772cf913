/*
 * Shows the current settings bound to the shared App.Instance.MainViewModel, the same view model
 * the package view uses; its only code connects that DataContext at run time.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.TorritixDataGrid;
using CCTK.DataClasses;
using CCTK.ViewModels;
using Torritix.CCTK.BusinessLogic;
using ControlLibrary.Controls.Dialog;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for ViewCurrentSettings.xaml
    /// </summary>
    public partial class ViewCurrentSettings : UserControl
    {
        private MainViewModel _viewmodel;
        public ViewCurrentSettings()
        {
            InitializeComponent();

            if (!(bool)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                // Without a view model this control sets no DataContext of its own and keeps
                // whatever it inherits.
                if (App.Instance.MainViewModel != null)
                {
                    _viewmodel = App.Instance.MainViewModel;
                    this.DataContext = _viewmodel;
                }
            }
        }
    }
}
