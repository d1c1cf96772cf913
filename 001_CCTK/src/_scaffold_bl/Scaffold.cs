// Scaffold of the bl helper (issue 4): members of other parts that the business layer calls,
// so that it compiles before those parts land. The lead deletes this folder.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Resources;
using System.Windows;

namespace CCTK
{
    public partial class App
    {
        public static ResourceManager controllib_rm { get; set; }
        public ViewModels.MainViewModel MainViewModel { get; set; }
        public void ShowWindowAlert(Exception ex) { throw new NotImplementedException(); }
        public void ShowWindowAlert(string key) { throw new NotImplementedException(); }
        public MessageBoxResult ShowWindowAlert(string key, MessageBoxButton button, MessageBoxImage image) { throw new NotImplementedException(); }
        public MessageBoxResult ShowWindowAlert(string key, MessageBoxButton button, MessageBoxImage image, int id) { throw new NotImplementedException(); }
        public MessageBoxResult ShowWindowAlertFormat(string key, params object[] args) { throw new NotImplementedException(); }
    }
}

namespace CCTK.ViewModels
{
    public class MainViewModel
    {
        public static bool stongpwddialog;
        public bool IsChangeInternallyTriggered { get; set; }
        public bool IsMultiPlatformTriggered { get; set; }
        public Torritix.CCTK.BusinessLogic.SelectFileViewModes ViewMode { get; set; }
        public ObservableCollection<DataClasses.Option> OptionsCollectionInView { get; set; }
        public Dictionary<string, object> SelectedProfiles { get; set; }
        public string PromptPasswordforProfiles() { throw new NotImplementedException(); }
    }

    public class HistoryViewModel
    {
        public static void WriteToLog(string type, string location) { throw new NotImplementedException(); }
    }
}

namespace ControlLibrary.Properties
{
    public class Resources
    {
        public static ResourceManager ResourceManager { get; set; }
    }
}
