using System;
using System.Windows;
using System.Windows.Controls;
using CCTK.ViewModels;

namespace CCTK.Views.Major
{
    /// <summary>
    /// This class is the code behind the History view
    /// </summary>
    public partial class HistoryView : UserControl
    {
        /// <summary>
        /// Created on each Loaded, so every time the view is shown it gets a fresh view model.
        /// </summary>
        private HistoryViewModel _viewModel;
        
        //Constructor
        public HistoryView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(HistoryView_Loaded);
        }

        //Event to load the data context of the history view
        void HistoryView_Loaded(object sender, RoutedEventArgs e)
        {
            // A failure building the view model is shown to the user and leaves the DataContext
            // unchanged.
            try
            {
                _viewModel = new HistoryViewModel();
                base.DataContext = _viewModel;
            }
            catch (Exception ex)
            {
                App.Instance.ShowWindowAlert(ex);
                return;
            }
        }

        //Clear the history after the user confirms
        private void Clear_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The message is passed as a resource key; nothing is cleared unless the user answers
            // OK.
            MessageBoxResult result = App.Instance.ShowWindowAlert("L_ConfirmLogClear", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            if (result == MessageBoxResult.OK)
            {
                try
                {
                    // _viewModel is null if loading failed or the view has not loaded yet.
                    _viewModel.ClearHistory();
                }
                catch (Exception ex)
                {
                    App.Instance.ShowWindowAlert(ex);
                    return;
                }
                
            }
        }
    }
}
