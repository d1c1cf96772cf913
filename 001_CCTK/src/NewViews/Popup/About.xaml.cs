using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torritix.CCTK.BusinessLogic;
using Torritix.CCTK;
using System.Data;
using System.Globalization;
using CCTK;
using CCTK.UtilityClasses;

namespace CCTK.NewViews.Popup
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Torritix.Clarity.Controls.Torritix_Window
    {
        WindowControlHelper whc = new WindowControlHelper();

        public About()
        {
            InitializeComponent();
            // Bindings in the markup resolve against whc, which also supplies isDebranded.
            this.DataContext = whc;
            MouseLeftButtonDown += (sender, e) => DragMove();
            this.Loaded += AboutLoaded;
        }
        private void AboutLoaded(object sender, RoutedEventArgs e)
        {
            // The title is always read for the "en" culture, whatever the current UI culture.
            titleTxt.Text = App.rm.GetString("L_MainWindowTitle", new CultureInfo("en"));
            if(whc.isDebranded == true)
            {
                // Hidden keeps the layout space of these lines, unlike Collapsed.
                copyright1.Visibility = Visibility.Hidden;
                copyright2.Visibility = Visibility.Hidden;
                copyright3.Visibility = Visibility.Hidden;
            }
        }
        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void onDrag(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
