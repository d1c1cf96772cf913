using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using CCTK.DataClasses;
using CCTK.ViewModels;
using Torritix.CCTK.BusinessLogic;
using Torritix.CCTK.Util;
using Xunit;

namespace CCTK.Tests
{
    /// <summary>
    /// Opening a saved package reads back, row by row, what the configuration export wrote.
    /// </summary>
    public class SavedPackageTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SavedPackageTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// A grid row marked for export; its constructor and setters need the running program, so
        /// the fields are set.
        /// </summary>
        private static Option Row(string name, string value)
        {
            var option = (Option)RuntimeHelpers.GetUninitializedObject(typeof(Option));
            foreach (var field in new Dictionary<string, object> { { "_option", name }, { "_optionid", name }, { "_valuetoset", value }, { "_shouldBeExported", true } })
            {
                typeof(Option).GetField(field.Key, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(option, field.Value);
            }
            return option;
        }

        private static object CallViewModel(string name, params object[] args)
        {
            return typeof(MainViewModel).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        [Fact]
        public void ExportedRows_ReadBackAsTheSameRowValues()
        {
            string path = Path.Combine(_dir, "package.cctk");
            ConfigInfo config = new ConfigInfo();
            config.OptionList.Add(Row("Asset", "A1"));
            config.OptionList.Add(Row("PasswordConfiguration", "8,1,0,1,0"));
            config.OptionList.Add(Row("KeyboardBackLightColor", "42,3,16744448,0"));
            typeof(CCCTKOperations).GetMethod("WriteCustomData", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new CIni(path), config, false, false, SelectFileViewModes.SAVED, false });

            var settings = (List<KeyValuePair<string, string>>)CallViewModel("ReadIniSettings", new List<string> { path });
            Dictionary<string, string> rows = settings.GroupBy(s => s.Key, s => s.Value)
                .ToDictionary(g => g.Key, g => (string)CallViewModel("ReadSavedSetting", g.Key, g.ToList(), new ConfigInfo()));

            Assert.Equal(new[] { "Asset", "PasswordConfiguration", "KeyboardBackLightColor" }, rows.Keys);
            Assert.Equal(config.OptionList.Select(o => o.ValuetoSet), rows.Values);
        }
    }
}
