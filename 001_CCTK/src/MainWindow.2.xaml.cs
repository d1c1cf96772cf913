/*
 * Loads the main application window's XAML-defined layout, a Torritix_Window subclass, and adds no
 * behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Torritix.CCTK.BusinessLogic;
using CCTK.ViewModels;
using ControlLibrary.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using ControlLibrary.Controls.Dialog;
using CCTK.Views.Minor;
using CCTK.Converters;
using CCTK.Views.PopupContent;
using Torritix.Clarity.Controls;
using ControlLibrary.Controls.TorritixDataGrid;
using System.Windows.Automation.Peers;

namespace CCTK
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Torritix_Window
    {
        public MainWindow()
        {
            // InitializeComponent builds the XAML content, so it must run before any named element
            // of the window is used.
            InitializeComponent();
        }
    }
}
