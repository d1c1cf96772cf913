// Scaffold of other parts' members that issue 7's files call (RULES.md "Scaffolds"); the lead
// deletes this folder when those parts are merged.
using System;
using System.Windows;

namespace CCTK
{
    public partial class App
    {
        public CCTK.ViewModels.MainViewModel MainViewModel { get; set; }

        public MessageBoxResult ShowWindowAlert(string key, MessageBoxButton button, MessageBoxImage image, int id)
        {
            throw new NotImplementedException();
        }
    }
}

namespace CCTK.ViewModels
{
    public class MainViewModel
    {
        public void InitProfiles()
        {
            throw new NotImplementedException();
        }
    }
}

namespace Torritix.CCTK.BusinessLogic
{
    public partial class CCCTKOperations
    {
        public static string UserDataPath { get; set; }

        public static void CreateSecureDirectory(string path)
        {
            throw new NotImplementedException();
        }
    }
}

// TabView's namespace (issue 5), named by a using in SettingsView.xaml.cs.
namespace CCTK.NewViews.Minor
{
}
