using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;

namespace CCTK
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The running application; set in the constructor.
        /// </summary>
        public static App Instance { get; private set; }

        /// <summary>
        /// The program's localized strings.
        /// </summary>
        public static readonly ResourceManager rm = CCTK.Properties.Resources.ResourceManager;

        /// <summary>
        /// The folder that holds the executable and the data files shipped beside it.
        /// </summary>
        public static string ExeDirectory { get; } = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// The file last chosen in the open dialog.
        /// </summary>
        public static string LastSelectedFilePath { get; set; }

        public App()
        {
            Instance = this;
        }
    }
}
