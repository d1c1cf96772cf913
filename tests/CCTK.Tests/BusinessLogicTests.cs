/*
 * Tests the business layer by calling private static methods of CCCTKOperations and MainViewModel
 * through reflection, then checking what they return and the files they write. Each test instance
 * gets its own random temporary directory, created in the constructor and deleted recursively in
 * Dispose, so files from one test never reach another. The profile test points the static
 * BIOSConnectPath at that directory and restores it afterwards. Objects whose constructors need
 * the running program are built uninitialized, with only the members the code under test reads
 * set. The last test writes rows with the export and reads them back through the view model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using CCTK.DataClasses;
using CCTK.ViewModels;
using Torritix.CCTK.BusinessLogic;
using Torritix.CCTK.Util;
using Xunit;

namespace CCTK.Tests
{
    /// <summary>
    /// Rules of the business layer that the export and the BIOS utility rest on: the INI file,
    /// the profile XMLs, the multi-part INI values, the protection of exported files, and the
    /// opening of a saved package, which reads back row by row what the export wrote.
    /// </summary>
    public class BusinessLogicTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public BusinessLogicTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // The recursive flag removes whatever files a test left in the directory, so no test
            // has to clean up after itself.
            Directory.Delete(_dir, true);
        }

        private static object Call(string name, params object[] args)
        {
            // Looks the method up by name alone. GetMethod throws if the name is overloaded,
            // Invoke wraps any exception from the target in TargetInvocationException, and a void
            // method returns null.
            return typeof(CCCTKOperations).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        [Fact]
        public void CIni_WritesThroughAndRemovesOnlyTheFirstLineOfAKey()
        {
            string path = Path.Combine(_dir, "export.ini");
            var ini = new CIni(path);
            // A key in a file that does not exist yet reads as null rather than throwing.
            Assert.Null(ini.GetValue("cctk", "BootOrder"));

            ini.SetValue("cctk", "Asset", "A1");
            ini.SetValue("cctk", "BootOrder", "BootList");
            // Section and key lookups ignore case: "CCTK" and "bootorder" find what was stored as
            // "cctk" and "BootOrder".
            Assert.Equal("BootList", ini.GetValue("CCTK", "bootorder"));

            // The export's pattern: a placeholder line plus the parts, then the placeholder goes.
            ini.SetValue("cctk", "BootOrder", "dummy\r\nBootOrder=activebootlist,uefi\r\nBootOrder=uefi,+hdd");
            // Only the first BootOrder line, the dummy, is removed; the two part lines written
            // through the embedded CRLFs stay, as the asserted file content shows.
            ini.RemoveEntry("cctk", "BootOrder");
            Assert.Equal(new[] { "[cctk]", "Asset=A1", "BootOrder=activebootlist,uefi", "BootOrder=uefi,+hdd" },
                File.ReadAllLines(path));

            // Emptied from outside, the file gets its section back with the next key.
            File.WriteAllText(path, string.Empty);
            // The section header is written again because the file no longer has one, so a later
            // write does not rely on an in-memory copy of the old content.
            ini.SetValue("cctk", "ValSysPwd", "pw");
            Assert.Equal(new[] { "[cctk]", "ValSysPwd=pw" }, File.ReadAllLines(path));
        }

        [Theory]
        [InlineData("WriteConnectionProfileXml", "ReadConnectionProfile", "ConnectionProfile.xml", "Wi-Fi,My%2CSsid,50%25%2Ckey,SHA256,abc,sig,True,False")]
        [InlineData("WriteCloudProfileXml", "ReadCloudAppProfile", "CloudAppProfile.xml", "Https,https://h/app,CERT,Json,https://h/app,True,RCERT,SHA256,abc,sig")]
        [InlineData("WriteFOTAProfileXml", "ReadFotaProfile", "FotaProfile.xml", "Https,https://h/fw,CERT,Json,https://h/fw,False,RCERT,SHA256,abc,sig")]
        [InlineData("WriteHttpBootProfileXml", "ReadHttpBootProfile", "HttpBootProfile.xml", "Https,https://h/boot.iso,CERT,SHA256,abc,sig")]
        [InlineData("WriteCsosProfileXml", "ReadCsosProfile", "CsosProfile.xml",
            "True,client,secret,ClientCredentials,Https,https://o/token,OCERT,Json,https://o/token,True,ORCERT,Https,https://c/svc,CERT,Json,https://c/svc,False,RCERT,SHA256,abc,sig")]
        public void ProfileXml_WriterIsTheInverseOfTheReader(string writer, string reader, string file, string csv)
        {
            // BIOSConnectPath is static, so every test in the process shares it; the finally block
            // puts the saved value back even when an assertion fails.
            string saved = CCCTKOperations.BIOSConnectPath;
            CCCTKOperations.BIOSConnectPath = _dir;
            try
            {
                Call(writer, csv, false);
                string xml = File.ReadAllText(Path.Combine(_dir, file));
                Assert.StartsWith("<?xml", xml);
                // A comma or percent sign inside a field is escaped in the list, plain in the XML.
                Assert.DoesNotContain("%2C", xml);
                // The reader returns the exact list, escapes included: "My%2CSsid" is stored in
                // the XML as "My,Ssid" and comes back escaped.
                Assert.Equal(csv, Call(reader, xml));

                // A list that is not a whole profile leaves no file behind.
                Call(writer, "a,b", false);
                // The file written just above must be gone as well, so an incomplete list removes
                // an existing profile file instead of leaving it in place.
                Assert.False(File.Exists(Path.Combine(_dir, file)));
            }
            finally
            {
                CCCTKOperations.BIOSConnectPath = saved;
            }
        }

        [Fact]
        public void IsUnprintableChar_AcceptsPrintableAsciiOnly()
        {
            // Space, '#' and '~' lie inside the printable ASCII range, so the call returns false.
            Assert.False(CCCTKOperations.IsUnprintableChar("Asset #42 ~ok"));
            Assert.True(CCCTKOperations.IsUnprintableChar("tab\there"));
            // The tab is a control character and é is above the ASCII range, so each makes the
            // call return true.
            Assert.True(CCCTKOperations.IsUnprintableChar("caf\u00e9"));
        }

        private static BootOrder Device(string shortform, bool enabled)
        {
            // The constructor reads the UI strings; the export needs only these two members.
            var device = (BootOrder)RuntimeHelpers.GetUninitializedObject(typeof(BootOrder));
            device.Shortform = shortform;
            device.Status = enabled;
            return device;
        }

        [Fact]
        public void IniFormats_OfBootOrderBatteryAndPeakShift()
        {
            var boot = new BootInfo { BootConfigType = BootOrderType.UEFI };
            boot.BootOrderUefiList.Add(Device("hdd.1", true));
            boot.BootOrderUefiList.Add(Device("cdrom", false));
            // UEFI gives the prefix "uefi". Each device follows in list order, marked '+' if
            // enabled and '-' if not: hdd.1 becomes "+hdd.1" and cdrom becomes "-cdrom".
            Assert.Equal("uefi,+hdd.1,-cdrom", Call("FormatBootOrderString", boot));
            // A LEGACY configuration with no devices yields an empty string, not a bare prefix.
            Assert.Equal(string.Empty, Call("FormatBootOrderString", new BootInfo { BootConfigType = BootOrderType.LEGACY }));

            var battery = new BatteryInfo { advbatteryType = true };
            battery.batlist.Add(new AdvBatChrgCfg { DayName = "Sunday", BeginingOfDay = "07:30", WorkPeriod = "09:00" });
            battery.batlist.Add(new AdvBatChrgCfg { DayName = "Monday" });
            // advbatteryType true gives "Enabled", and each day is written as Day-Begin-Period.
            // Monday has no times set, yet it comes out as 08:00-10:00.
            Assert.Equal("Enabled,Sunday-07:30-09:00,Monday-08:00-10:00", Call("FormatBatChrgString", battery));
            // A default BatteryInfo yields an empty string instead of a status alone.
            Assert.Equal(string.Empty, Call("FormatBatChrgString", new BatteryInfo()));

            var peak = new PeakShiftInfo { peakshiftType = false };
            peak.peakshiftlist.Add(new PeakShiftConfig { DayName = "Friday", Start = "10:00", End = "12:15", ChargeStart = "13:00" });
            // peakshiftType false gives "Disabled", and each day's four fields are joined with
            // '-'.
            Assert.Equal("Disabled,Friday-10:00-12:15-13:00", Call("FormatPeakShiftString", peak));
        }

        /// <summary>
        /// Undoes the protection as README.md "The BIOS utility's command forms" writes it down;
        /// null when the passphrase is wrong.
        /// </summary>
        private static byte[] Unprotect(string text, string passphrase)
        {
            if (text.StartsWith("CCTKN1:"))
            {
                // After the seven-character prefix, this form holds the plain content in Base64,
                // with no key and no tag.
                return Convert.FromBase64String(text.Substring(7));
            }
            Assert.StartsWith("CCTKP1:", text);
            // The decoded layout is a 16-byte salt, a 16-byte IV, the ciphertext, and finally a
            // 32-byte HMAC-SHA256 tag over everything before it.
            byte[] all = Convert.FromBase64String(text.Substring(7));
            byte[] body = all.Take(all.Length - 32).ToArray();
            // PBKDF2-SHA256 derives 64 bytes: the first 32 are the AES-256 key and the last 32 the
            // HMAC key.
            byte[] keys = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(passphrase), body.Take(16).ToArray(), 100000, HashAlgorithmName.SHA256, 64);
            // The tag is checked before decryption, so a wrong passphrase returns null instead of
            // failing on padding or giving garbage.
            if (!HMACSHA256.HashData(keys.Skip(32).ToArray(), body).SequenceEqual(all.Skip(all.Length - 32)))
            {
                return null;
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = keys.Take(32).ToArray();
                return aes.DecryptCbc(body.Skip(32).ToArray(), body.Skip(16).Take(16).ToArray());
            }
        }

        [Fact]
        public void Protection_AgreesWithTheUtilitysFormat()
        {
            string ini = Path.Combine(_dir, "export.ini");
            byte[] plain = Encoding.UTF8.GetBytes("[cctk]\r\nAsset=A1\r\n");
            File.WriteAllBytes(ini, plain);

            // NoEncryption returns an empty string instead of the path of a protected file.
            Assert.Equal(string.Empty, Call("fileDataProtect", ini, "pp", false, "NoEncryption"));

            string withPassphrase = (string)Call("fileDataProtect", ini, "pass phrase", false, "EncWithPassphrase");
            string text = File.ReadAllText(withPassphrase);
            Assert.Equal(plain, Unprotect(text, "pass phrase"));
            Assert.Null(Unprotect(text, "wrong"));

            string withoutPassphrase = (string)Call("fileDataProtect", ini, "ignored", false, "EncWithoutPassphrase");
            // A null passphrase would make Encoding.UTF8.GetBytes throw on the passphrase form, so
            // this passes only if the output uses the CCTKN1 form.
            Assert.Equal(plain, Unprotect(File.ReadAllText(withoutPassphrase), null));

            // A profile XML is protected in place, and only once.
            string xml = Path.Combine(_dir, "ConnectionProfile.xml");
            File.WriteAllText(xml, "<?xml version=\"1.0\"?><ConnectionProfile/>");
            Call("filexmlDataProtect", xml, "pp", false, "EncWithPassphrase");
            string once = File.ReadAllText(xml);
            Call("filexmlDataProtect", xml, "pp", false, "EncWithPassphrase");
            // The second call leaves the content unchanged, so a file that is already protected is
            // not wrapped a second time.
            Assert.Equal(once, File.ReadAllText(xml));
            Assert.Equal("<?xml version=\"1.0\"?><ConnectionProfile/>", Encoding.UTF8.GetString(Unprotect(once, "pp")));

            File.Delete(withPassphrase);
            File.Delete(withoutPassphrase);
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
                // GetField returns null for a field name that no longer exists, and the call then
                // fails with NullReferenceException.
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

            // A key can appear in several pairs when the export splits one value over several
            // lines.
            var settings = (List<KeyValuePair<string, string>>)CallViewModel("ReadIniSettings", new List<string> { path });
            // Grouping gathers every line of a key in file order, so ReadSavedSetting can join a
            // multi-part value back into one row value.
            Dictionary<string, string> rows = settings.GroupBy(s => s.Key, s => s.Value)
                .ToDictionary(g => g.Key, g => (string)CallViewModel("ReadSavedSetting", g.Key, g.ToList(), new ConfigInfo()));

            Assert.Equal(new[] { "Asset", "PasswordConfiguration", "KeyboardBackLightColor" }, rows.Keys);
            // Each value, such as "8,1,0,1,0", must come back as the same string, however many
            // lines the export split it into.
            Assert.Equal(config.OptionList.Select(o => o.ValuetoSet), rows.Values);
        }
    }
}
