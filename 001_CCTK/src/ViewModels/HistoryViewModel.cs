using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;

using CCTK.DataClasses;
using CCTK.UtilityClasses;

using ControlLibrary.MVVM;

namespace CCTK.ViewModels
{
    public class HistoryViewModel : ViewModelBase
    {
        /// <summary>
        /// Stores a collection of HistoryEntry objects.
        /// </summary>
        public static ObservableCollection<HistoryEntry> Log { get; set; }

        /// <summary>
        /// Stores the total number of bios configuration history, prefer to store only last 100 records
        /// </summary>
        private const int MAX_RECORDS = 100;

        /// <summary>
        /// Log is static and shared by every instance, so creating a HistoryViewModel reloads it
        /// for all bindings.
        /// </summary>
        static HistoryViewModel()
        {
            Log = new ObservableCollection<HistoryEntry>();
        }

        /// <summary>
        /// Returns the file path to the history log file
        /// </summary>
        private static string LogFilePath
        {
            get
            {
                return Path.Combine(App.ExeDirectory, "HistoryLog.xml");
            }
        }

        /// <summary>
        /// Writes a new HistoryEntry object to the Log collection and saves the log to an XML file.
        /// </summary>
        /// <param name="newEntry">HistoryEntry object.</param>
        public static void WriteToLog(HistoryEntry newEntry)
        {
            // The newest entry goes first. Only the first MAX_RECORDS entries are saved: i starts
            // at 1 and the loop stops after the 100th entry is added, while the in-memory Log
            // keeps everything.
            Log.Insert(0, newEntry);
            HistoryLog historyLog = new HistoryLog();
            int i = 1;
            foreach (HistoryEntry entry in Log)
            {
                historyLog.Entries.Add(entry);

                if (++i > MAX_RECORDS)
                    break;
            }
            historyLog.SaveToFile(LogFilePath);
        }

        /// <summary>
        /// This function appends the history to the File
        /// </summary>
        /// <param name="type">Type of the HistoryEntry</param>
        /// <param name="location">Stored location of the exported file</param>
        public static void WriteToLog(string type, string location)
        {
            // Marshalled to the UI thread because Log is an ObservableCollection bound to the
            // view, which lets export code call this from a worker thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                HistoryEntry temp = new HistoryEntry()
                {
                    ExportType = type,
                    StoredLocation = location
                };
                // Log is reloaded from the file before the new entry is inserted, so the file is
                // the source of truth rather than the in-memory list.
                Log.Clear();
                if (File.Exists(LogFilePath))
                {
                    HistoryLog historyLog = XmlSerialized.LoadFromFile<HistoryLog>(LogFilePath);
                    historyLog.Entries.ForEach((entry) => Log.Add(entry));
                }
                Log.Insert(0, temp);
                HistoryLog historyLog1 = new HistoryLog();
                int i = 1;
                foreach (HistoryEntry entry in HistoryViewModel.Log)
                {
                    // Entries whose StoredLocation is empty are skipped and do not count toward
                    // the cap. A null location is not empty, so those entries are kept.
                    if (entry.StoredLocation != string.Empty)
                    {
                        historyLog1.Entries.Add(entry);

                        if (++i > MAX_RECORDS)
                            break;
                    }
                }
                historyLog1.SaveToFile(LogFilePath);
            });
        }

        /// <summary>
        /// Constructor that loads the existing history into HistoryViewModel.Log,
        /// or creates an empty history file if none exists.
        /// </summary>
        public HistoryViewModel()
        {
            Log.Clear();

            if (File.Exists(LogFilePath))
            {
                HistoryLog log = CCTK.UtilityClasses.XmlSerialized.LoadFromFile<HistoryLog>(LogFilePath);
                log.Entries.ForEach((entry) => Log.Add(entry));
                
            }
            else
            {
                HistoryLog log1 = new HistoryLog();
                log1.SaveToFile(LogFilePath);
            }
        }

        /// <summary>
        /// Clears the history file and ui 
        /// </summary>
        public void ClearHistory()
        {
            // Deleting the file and then writing an empty log leaves an empty file in place. Later
            // loads then find a file rather than falling back to creating one.
            if (File.Exists(LogFilePath))
            {
                File.Delete(LogFilePath);
            }
            HistoryLog historyLog = new HistoryLog();
            historyLog.SaveToFile(LogFilePath);
            Log.Clear();
               
        }

    }
}
