/*
 * Exercises FilePathUtility's file and folder checks through the result codes they return. Each
 * test works on throwaway paths under the temp folder and removes whatever it creates in finally.
 * The file check takes an existence flag, a list of allowed extensions and a flag that lets a
 * remote address through. The folder check, with these arguments, creates a folder that is
 * missing.
 */
using System.IO;
using CCTK.NewViews;
using Xunit;

namespace CCTK.Tests
{
    /// <summary>
    /// The path checks that the download-folder and file choices rest on.
    /// </summary>
    public class FilePathUtilityTests
    {
        [Fact]
        public void ValidateFilePath_RejectsEmptyWrongTypeAndMissingFiles()
        {
            string validated;
            Assert.Equal(FilePathUtility.PathValidationResult.EMPTY_PATH,
                FilePathUtility.ValidateFilePath("  ", out validated));

            // GetTempFileName creates a real empty file, so the existence check passes and only
            // the extension decides the result.
            string existing = Path.GetTempFileName();
            try
            {
                Assert.Equal(FilePathUtility.PathValidationResult.INVALID_FILE_TYPE,
                    FilePathUtility.ValidateFilePath(existing, out validated, true, new[] { ".ini" }, false));
                // Passing the file's own extension upper-cased still gives VALID_PATH, so the
                // extension match ignores case.
                Assert.Equal(FilePathUtility.PathValidationResult.VALID_PATH,
                    FilePathUtility.ValidateFilePath(existing, out validated, true, new[] { Path.GetExtension(existing).ToUpperInvariant() }, false));
                Assert.Equal(Path.GetFullPath(existing), validated);
            }
            finally
            {
                File.Delete(existing);
            }

            // A random name that is never created, so this file does not exist.
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            Assert.Equal(FilePathUtility.PathValidationResult.FILE_NOT_EXIST,
                FilePathUtility.ValidateFilePath(missing, out validated, true, new[] { ".ini" }, false));
            // With the third argument false, the same missing file is accepted, so that flag is
            // what demands the file exist.
            Assert.Equal(FilePathUtility.PathValidationResult.VALID_PATH,
                FilePathUtility.ValidateFilePath(missing, out validated, false, new[] { ".ini" }, false));
        }

        [Fact]
        public void ValidateDirectoryPath_CreatesAMissingFolderAndRejectsAFile()
        {
            string validated;
            // Both the random folder and Download are missing, so the Directory.Exists assert
            // shows the whole chain is created.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Download");
            try
            {
                Assert.Equal(FilePathUtility.PathValidationResult.VALID_PATH,
                    FilePathUtility.ValidateDirectoryPath(folder, out validated, true, null, false));
                Assert.True(Directory.Exists(folder));

                string file = Path.Combine(folder, "catalog.cab");
                File.WriteAllText(file, string.Empty);
                Assert.Equal(FilePathUtility.PathValidationResult.NOT_A_DIRECTORY,
                    FilePathUtility.ValidateDirectoryPath(file, out validated, true, null, false));
            }
            finally
            {
                // Deleting the random parent recursively also removes Download and catalog.cab.
                Directory.Delete(Path.GetDirectoryName(folder), true);
            }
        }

        [Fact]
        public void ValidateFilePath_AcceptsRemoteAddressWithoutCheckingExistence()
        {
            string validated;
            // The existence flag is true, yet the address passes, and validated keeps it unchanged
            // instead of turning it into a full local path.
            Assert.Equal(FilePathUtility.PathValidationResult.VALID_PATH,
                FilePathUtility.ValidateFilePath("https://downloads.example/catalog.cab", out validated, true, new[] { ".cab" }, true));
            Assert.Equal("https://downloads.example/catalog.cab", validated);
        }
    }
}
