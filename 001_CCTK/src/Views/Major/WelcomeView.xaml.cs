/*
 * Initializes CCCTKOperations when the welcome view is constructed at runtime, skipping this if it
 * is already initialized and skipping it entirely in the designer. Any exception thrown during
 * initialization is shown in a window alert and is not propagated, so the view is still created
 * when setup fails.
 */
using System.Windows;
using System.Windows.Controls;
using CCTK.ViewModels;
using Torritix.CCTK.BusinessLogic;
using System;
using ControlLibrary;
using Torritix.Clarity.Controls;

namespace CCTK.Views.Major
{
    /// <summary>
    /// Interaction logic for WelcomeView.xaml
    /// </summary>
    public partial class WelcomeView : UserControl
    {
        public WelcomeView()
            : base()
        {
            InitializeComponent();
            if (!((bool)System.ComponentModel.DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue))
            {
                try
                {
                    // The IsInitialized check prevents a second WelcomeView instance from
                    // initializing again.
                    if (!CCCTKOperations.IsInitialized)
                    {
                        CCCTKOperations.Initialize();
                    }
                }
                catch (Exception e)
                {
                    App.Instance.ShowWindowAlert(e);
                }
            }
            this.Loaded += new RoutedEventHandler(WelcomeView_Loaded);
        }

        void WelcomeView_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
