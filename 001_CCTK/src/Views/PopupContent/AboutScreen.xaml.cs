/*
 * Shows the application's version and build as two dependency properties, which keep their "??.??"
 * and "???" defaults until the constructor fills them from the executing assembly and the
 * business-logic build string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

namespace CCTK.Views.PopupContent
{
    /// <summary>
    /// Interaction logic for AboutScreen.xaml
    /// </summary>
    public partial class AboutScreen : UserControl
    {
        public static readonly DependencyProperty VersionProperty =
            DependencyProperty.Register("Version", typeof(string), typeof(AboutScreen), new UIPropertyMetadata("??.??"));

        public string Version
        {
            get { return this.GetValue(VersionProperty) as string; }
            set { this.SetValue(VersionProperty, value); }
        }

        public static readonly DependencyProperty BuildProperty =
            DependencyProperty.Register("Build", typeof(string), typeof(AboutScreen), new UIPropertyMetadata("???"));

        public string Build
        {
            get { return this.GetValue(BuildProperty) as string; }
            set { this.SetValue(BuildProperty, value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AboutScreen()
        {
            InitializeComponent();
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;  
            Version = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Revision);
            Build = Torritix.CCTK.BusinessLogic.CCCTKOperations.CctkBuildVersion;

        }
    }
}
