using System;
using System.IO;
using System.Linq;
using System.Text;

namespace CCTK.NewViews
{
    public static class FilePathUtility
    {
        public enum PathValidationResult
        {
            VALID_PATH,
            EMPTY_PATH,
            PATH_TOO_LONG,
            INVALID_PATH,
            INVALID_CHARACTERS,
            INVALID_VOLUME_SEPERATOR,
            INVALID_VOLUME,
            INVALID_DIRECTORY,
            INVALID_URI,
            NO_PERMISSION,
            RESERVED_PATH,
            NOT_A_DIRECTORY,
            INVALID_FILE_TYPE,
            FILE_NOT_EXIST
        }

        /// <summary>
        /// Delegate to report exceptions generated while using input data.
        /// </summary>
        /// <param name="exc">Exception that was reported.</param>
        public delegate void ExceptionReporter(Exception exc);

        /// <summary>
        /// Any path starting with one of these folders is rejected outright, whatever lies below
        /// it.
        /// </summary>
        private static readonly string[] ForbiddenPaths = new[]
        {
            // Standard Windows folder.
            Environment.GetFolderPath(Environment.SpecialFolder.Windows),

            // First partition.
            string.Concat(Environment.GetEnvironmentVariable("SystemDrive"), @"\Program Files"),

            // Program Files (X86).
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86),

            // All users.
            Environment.GetEnvironmentVariable("PUBLIC")
        };

        /// <summary>
        /// These roots are rejected only when the path also contains one of the ReservedFolders
        /// names.
        /// </summary>
        private static readonly string[] ReservedPaths = new[]
        {
            // Reserved application folder.
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),

            // Reserved 'local' application folder.
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),

            // Reserved user profile folder.
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)
        };

        /// <summary>
        /// The separators on both sides make a whole folder name match, so "Microsoft" matches but
        /// "MicrosoftX" does not.
        /// </summary>
        private static readonly string[] ReservedFolders = new[]
        {
            // Microsoft.
            string.Format(@"{0}Microsoft{0}", Path.DirectorySeparatorChar),

            // Windows.
            string.Format(@"{0}Windows{0}", Path.DirectorySeparatorChar)
        };

        private static readonly string ProgramDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        /// <summary>
        /// The trailing separator limits the exception to paths inside this subfolder, not siblings
        /// that share its prefix.
        /// </summary>
        private static readonly string AllowedProgramDataPath = string.Format(@"{0}{1}Torritix{1}", ProgramDataPath, Path.DirectorySeparatorChar);

        private const int SMB_PORT = 445;

        /// <summary>
        /// Gets a detailed output message based on the validation result.
        /// </summary>
        /// <param name="fileValidationResult">Input validation result.</param>
        /// <param name="option">Command line option related to the file path.</param>
        /// <returns>Detailed output message, or null if there is no problem with the file path.</returns>
        public static string GetDetailedErrorMessageForOption(FilePathUtility.PathValidationResult fileValidationResult, string option)
        {
            // For example, option "out" with EMPTY_PATH gives "The path provided for option 'out'
            // was empty.".
            StringBuilder strBldr = new StringBuilder("The path provided for option '");
            strBldr.Append(option);
            strBldr.Append("' ");

            string outMsg = string.Empty;
            switch (fileValidationResult)
            {
                // A null return means the path had no problem.
                case FilePathUtility.PathValidationResult.VALID_PATH:
                    return null;

                case FilePathUtility.PathValidationResult.EMPTY_PATH:
                    outMsg = "was empty";
                    break;

                case FilePathUtility.PathValidationResult.PATH_TOO_LONG:
                    outMsg = "was too long";
                    break;

                case FilePathUtility.PathValidationResult.INVALID_PATH:
                    outMsg = "was not valid";
                    break;

                case FilePathUtility.PathValidationResult.INVALID_CHARACTERS:
                    outMsg = "contained invalid characters";
                    break;

                case FilePathUtility.PathValidationResult.INVALID_VOLUME_SEPERATOR:
                    outMsg = "contains an unexpected or misplaced colon";
                    break;

                case FilePathUtility.PathValidationResult.INVALID_VOLUME:
                    outMsg = "specifies an invalid volume. Note: mapped drives are not supported";
                    break;

                case FilePathUtility.PathValidationResult.INVALID_DIRECTORY:
                    outMsg = "is not a valid directory";
                    break;

                case FilePathUtility.PathValidationResult.INVALID_URI:
                    outMsg = "is not a valid Uri";
                    break;

                case FilePathUtility.PathValidationResult.NO_PERMISSION:
                    outMsg = "has insufficient permission";
                    break;

                case FilePathUtility.PathValidationResult.RESERVED_PATH:
                    outMsg = "is a reserved folder that may not be used";
                    break;

                case FilePathUtility.PathValidationResult.NOT_A_DIRECTORY:
                    outMsg = "specifies an existing file and may not be used as a directory name";
                    break;

                case FilePathUtility.PathValidationResult.INVALID_FILE_TYPE:
                    outMsg = "specifies an incorrect file type";
                    break;

                case FilePathUtility.PathValidationResult.FILE_NOT_EXIST:
                    outMsg = "does not exist";
                    break;

                // Unknown values are handled like a valid path and yield no message.
                default:
                    return null;
            }

            strBldr.Append(outMsg);
            strBldr.Append('.');

            return strBldr.ToString();
        }

        /// <summary>
        /// Validates a user-entered input path for a file.
        /// </summary>
        /// <param name="inputPath">Input file path.</param>
        /// <param name="validatedPath">Validated path to the input file.</param>
        /// <param name="mustExist">True if input file must exist already. False otherwise.</param>
        /// <param name="fileExtension">Expected extension of the input file (null or empty string means anything).</param>
        /// <param name="validateReservedPath">True (default) if validation should exclude "reserved" path locations.</param>
        /// <returns>PathValidationResult.VALID_PATH if path is valid, other values for invalid paths.</returns>
        public static PathValidationResult ValidateFilePath(string inputPath, out string validatedPath, bool mustExist = true, string fileExtension = null, bool validateReservedPath = true)
        {
            // A blank extension becomes null so that any extension is accepted.
            return ValidateFilePath(inputPath, out validatedPath, mustExist, string.IsNullOrWhiteSpace(fileExtension) ? null : new[] { fileExtension }, validateReservedPath);
        }

        /// <summary>
        /// Validates a user-entered input path for a file.
        /// </summary>
        /// <param name="inputPath">Input file path.</param>
        /// <param name="validatedPath">Validated path to the input file.</param>
        /// <param name="mustExist">True if input file must exist already. False otherwise.</param>
        /// <param name="fileExtensions">Expected extensions of the input file (null or empty string means anything).</param>
        /// <param name="checkReservedPath">True (default) if validation should exclude "reserved" path locations.</param>
        /// <returns>PathValidationResult.VALID_PATH if path is valid, other values for invalid paths.</returns>
        public static PathValidationResult ValidateFilePath(string inputPath, out string validatedPath, bool mustExist, string[] fileExtensions, bool checkReservedPath = true)
        {
            bool isRemoteUri, isUNC;
            return ValidatePath(inputPath, out validatedPath, out isRemoteUri, out isUNC, mustExist, fileExtensions, null, checkReservedPath);
        }

        /// <summary>
        /// Validates a user-entered input path for a file.
        /// </summary>
        /// <param name="inputPath">Input file path.</param>
        /// <param name="validatedPath">Validated path to the input file.</param>
        /// <param name="isRemoteUri">True if the path is a remote URI.</param>
        /// <param name="isUNC">True if the path is a UNC path.</param>
        /// <param name="mustExist">True if input file must exist already. False otherwise.</param>
        /// <param name="fileExtensions">Expected extensions of the input file (null or empty string means anything).</param>
        /// <param name="excReporter">Callback to report any exceptions that occur while accessing the input path.</param>
        /// <param name="checkReservedPath">True (default) if validation should exclude "reserved" path locations.</param>
        /// <returns>PathValidationResult.VALID_PATH if path is valid, other values for invalid paths.</returns>
        public static PathValidationResult ValidateFilePath(string inputPath, out string validatedPath, out bool isRemoteUri, out bool isUNC, bool mustExist, string[] fileExtensions, ExceptionReporter excReporter = null, bool checkReservedPath = true)
        {
            return ValidatePath(inputPath, out validatedPath, out isRemoteUri, out isUNC, mustExist, fileExtensions, excReporter, checkReservedPath);
        }

        private static PathValidationResult ValidatePath(string inputPath, out string validatedPath, out bool isRemoteUri, out bool isUNC, bool mustExist, string[] fileExtensions, ExceptionReporter excReporter = null, bool checkReservedPath = true)
        {
            // The general path checks run first; file-specific checks happen only on a path that
            // passed them.
            PathValidationResult pathValidation = ValidateAnyPath(inputPath, out validatedPath, out isRemoteUri, out isUNC, checkReservedPath);
            if (pathValidation != PathValidationResult.VALID_PATH)
            {
                return pathValidation;
            }

            try
            {
                if (fileExtensions != null && fileExtensions.Length > 0)
                {
                    // Does the file have one of the expected extensions?
                    string pathExtension = Path.GetExtension(validatedPath);
                    // Comparison ignores case and includes the leading dot, so ".txt" matches
                    // "report.TXT" but "txt" does not.
                    if (!fileExtensions.Any(x => ExtensionMatch(pathExtension, x)))
                    {
                        return PathValidationResult.INVALID_FILE_TYPE;
                    }
                }
            }
            catch (Exception)
            {
                return PathValidationResult.INVALID_PATH;
            }

            // Remote URIs are never checked for existence.
            if (isRemoteUri)
            {
                pathValidation = PathValidationResult.VALID_PATH;
            }
            else if (!mustExist)
            {
                pathValidation = PathValidationResult.VALID_PATH;
            }
            else if (!CheckFileExists(validatedPath, excReporter))
            {
                pathValidation = PathValidationResult.FILE_NOT_EXIST;
            }

            return pathValidation;
        }

        private static bool ExtensionMatch(string pathExtension, string expectedFileExtension)
        {
            // A blank expected extension matches any path.
            return string.IsNullOrWhiteSpace(expectedFileExtension) || expectedFileExtension.Equals(pathExtension, StringComparison.InvariantCultureIgnoreCase);
        }

        #region Directory Paths

        /// <summary>
        /// Validates a user-entered input path for a directory.
        /// </summary>
        /// <param name="inputPath">Input directory path.</param>
        /// <param name="validatedPath">Validated path to the input directory.</param>
        /// <param name="createIfNotExist">True if directory must be created if it doesn't already exist. False otherwise.</param>
        /// <param name="excReporter">Callback to report any exceptions that occur while accessing the input path.</param>
        /// <param name="checkReservedPath">True (default) if validation should exclude "reserved" path locations.</param>
        /// <returns>PathValidationResult.VALID_PATH if path is valid, other values for invalid paths.</returns>
        public static PathValidationResult ValidateDirectoryPath(string inputPath, out string validatedPath, bool createIfNotExist = true, ExceptionReporter excReporter = null, bool checkReservedPath = true)
        {
            PathValidationResult pathValidation;
            bool isRemoteUri;
            bool isUNC;

            pathValidation = ValidateAnyPath(inputPath, out validatedPath, out isRemoteUri, out isUNC, checkReservedPath);
            if (pathValidation != PathValidationResult.VALID_PATH)
            {
                return pathValidation;
            }

            // Remote URIs and callers that do not ask for creation skip all checks for existence
            // on disk.
            if (isRemoteUri || !createIfNotExist)
            {
                pathValidation = PathValidationResult.VALID_PATH;
            }
            else if (Directory.Exists(validatedPath))
            {
                pathValidation = PathValidationResult.VALID_PATH;
            }
            else if (File.Exists(validatedPath))
            {
                pathValidation = PathValidationResult.NOT_A_DIRECTORY;
            }
            else
            {
                try
                {
                    // The outcome of creating the folder decides the result: access denial maps to
                    // NO_PERMISSION and other IO errors to INVALID_DIRECTORY.
                    Directory.CreateDirectory(validatedPath);
                }
                catch (UnauthorizedAccessException uae)
                {
                    reportException(excReporter, uae);
                    pathValidation = PathValidationResult.NO_PERMISSION;
                }
                catch (IOException ioe)
                {
                    reportException(excReporter, ioe);
                    pathValidation = PathValidationResult.INVALID_DIRECTORY;
                }
                catch (Exception exc)
                {
                    reportException(excReporter, exc);
                    pathValidation = PathValidationResult.INVALID_PATH;
                }
            }

            return pathValidation;
        }

        // Passes the exception to the reporter, if any.
        // This gives it a chance to be recorded as an input data error, rather than a direct human-visible exception.
        private static void reportException(ExceptionReporter excReporter, Exception exc)
        {
            // Without a reporter the exception is just dropped; the result code still carries the
            // failure.
            if (excReporter == null)
            {
                return;
            }

            try
            {
                excReporter(exc);
            }
            catch (Exception)
            {
                // Ignore any exception thrown by the reporter itself.
            }
        }

        /// <summary>
        /// Validates a user-entered input path for a report file.
        /// </summary>
        /// <param name="inputPath">Input file path</param>
        /// <param name="validatedPath">Validated path to the input file</param>
        /// <param name="fileExtension">Expected extension of the output file</param>
        /// <returns> PathValidationResult.VALID_PATH if path is valid, other values for invalid paths.</returns>
        public static PathValidationResult ValidateOutputPath(string inputPath, out string validatedPath, string fileExtension)
        {
            // The file itself need not exist, but its folder is validated next and created if
            // missing.
            PathValidationResult pathValidation = ValidateFilePath(inputPath, out validatedPath, false, fileExtension, true);

            if (pathValidation == PathValidationResult.VALID_PATH)
            {
                string tempPath = null;
                // Check to see if the directory where this file would go actually exists.
                pathValidation = ValidateDirectoryPath(Path.GetDirectoryName(validatedPath), out tempPath);
            }

            return pathValidation;
        }

        #endregion

        /// <summary>
        /// Validates a user-entered input path (both files and directories).
        /// </summary>
        /// <param name="inputPath">Input file or directory path.</param>
        /// <param name="validatedPath">Validated path to the input file/directory.</param>
        /// <param name="isRemoteUri">True if the path is a remote URI.</param>
        /// <param name="isUNC">True if the path is a UNC path.</param>
        /// <param name="checkReservedPath">True (default) if validation should exclude "reserved" path locations.</param>
        /// <returns>PathValidationResult.VALID_PATH if path is valid, other values for invalid paths.</returns>
        private static PathValidationResult ValidateAnyPath(string inputPath, out string validatedPath, out bool isRemoteUri, out bool isUNC, bool checkReservedPath)
        {
            validatedPath = null;
            string volRoot = null;
            isRemoteUri = false;
            isUNC = false;

            bool hasRelativePath = false;

            // Null, empty and whitespace-only input are all reported as EMPTY_PATH.
            if (string.IsNullOrWhiteSpace(inputPath))
            {
                return PathValidationResult.EMPTY_PATH;
            }

            // Remove any trailing/leading spaces, expand environment variables, etc.
            inputPath = Environment.ExpandEnvironmentVariables(inputPath.Trim());

            Uri testUri = null;
            try
            {
                // Parsing as a URI separates web style addresses and UNC shares from plain local
                // paths.
                testUri = new Uri(inputPath);
                if (!testUri.IsFile)
                {
                    isRemoteUri = true;
                }
                else if (testUri.IsUnc)
                {
                    isUNC = true;
                }
            }
            catch (Exception)
            {
                // Not a valid URI => so there's no URI scheme(http or https) present in user inputted path. We need to convert this path to absolute path and verify it
                hasRelativePath = true;
            }

            // First convert to the full pathname.
            try
            {
                if (isRemoteUri)
                {
                    validatedPath = testUri.AbsoluteUri;
                    // Validate Uri
                    Path.GetFullPath(testUri.LocalPath);
                }
                else if (isUNC || !hasRelativePath)
                {
                    // URI can be either a UNC or an absolute path
                    validatedPath = Path.GetFullPath(testUri.LocalPath);
                    volRoot = Path.GetPathRoot(validatedPath);
                }
                else
                {
                    // Can have either an absolute/relative path
                    validatedPath = Path.GetFullPath(inputPath);
                    volRoot = Path.GetPathRoot(validatedPath);
                }
            }
            catch (ArgumentException)
            {
                // This may be an invalid Uri, if hasRelativePath was set to true
                if (hasRelativePath)
                {
                    return PathValidationResult.INVALID_URI;
                }
                return PathValidationResult.INVALID_CHARACTERS;
            }
            catch (System.Security.SecurityException)
            {
                return PathValidationResult.NO_PERMISSION;
            }
            catch (PathTooLongException)
            {
                return PathValidationResult.PATH_TOO_LONG;
            }
            catch (NotSupportedException)
            {
                // In the .NET Framework, GetFullPath raises NotSupportedException for a colon that
                // is not part of the drive name, as in "C:\a:b".
                return PathValidationResult.INVALID_VOLUME_SEPERATOR;
            }
            catch (InvalidOperationException)
            {
                if (isRemoteUri)
                {
                    // This may be an invalid Uri actually
                    return PathValidationResult.INVALID_URI;
                }
                return PathValidationResult.INVALID_PATH;
            }
            catch (Exception)
            {
                return PathValidationResult.INVALID_PATH;
            }

            // 'GetFullPath' does not validate Uri schemes
            if (isRemoteUri || isUNC)
            {
                return PathValidationResult.VALID_PATH;
            }

            // Make sure that the specified volume exists.
            try
            {
                // The root must match a listed drive name, for example "C:\"; roots that are not
                // in the drive list fail here.
                if (!DriveInfo.GetDrives().Any(x => x.Name.Equals(volRoot, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return PathValidationResult.INVALID_VOLUME;
                }
            }
            catch (Exception)
            {
                return PathValidationResult.INVALID_VOLUME;
            }

            // Only validate "reserved" if 'checkReservedPath' is true.
            if (checkReservedPath)
            {
                return checkIfReservedPath(validatedPath);
            }
            return PathValidationResult.VALID_PATH;
        }

        /// <summary>
        /// Determines if the provided file path is "reserved".
        /// </summary>
        /// <param name="inputPath">Path to the file or directory.</param>
        /// <returns>PathValidationResult.RESERVED_PATH if it is a reserved path, or PathValidationResult.VALID_PATH if it is not reserved.</returns>
        private static PathValidationResult checkIfReservedPath(string inputPath)
        {
            try
            {
                // A separator is appended so that a forbidden folder itself matches, for example
                // "C:\Windows" becomes "C:\Windows\".
                string checkPath = string.Format("{0}{1}", inputPath, Path.DirectorySeparatorChar);

                // Make sure this path is not one of the forbidden paths.
                if (ForbiddenPaths.Any(x => x != null && checkPath.StartsWith(x, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return PathValidationResult.RESERVED_PATH;
                }

                // Make sure this path isn't one of the reserved folders inside a "reserved" path.
                if (ReservedPaths.Any(x => x != null && checkPath.StartsWith(x, StringComparison.InvariantCultureIgnoreCase)) &&
                    ReservedFolders.Any(x => x != null && checkPath.LastIndexOf(x, StringComparison.InvariantCultureIgnoreCase) >= 0))
                {
                    return PathValidationResult.RESERVED_PATH;
                }

                // Make sure this isn't within the "program data" folder, unless it is in the TORRITIX subfolder
                if (ProgramDataPath != null && checkPath.StartsWith(ProgramDataPath, StringComparison.InvariantCultureIgnoreCase) &&
                   !checkPath.StartsWith(AllowedProgramDataPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    return PathValidationResult.RESERVED_PATH;
                }
            }
            catch (Exception)
            {
                // Treat any exception as an invalid path
                return PathValidationResult.INVALID_PATH;
            }

            return PathValidationResult.VALID_PATH;
        }


        /// <summary>
        /// Determines if the specified file already exists
        /// </summary>
        /// <param name="path">The file to check the existence of.</param>
        /// <returns>true if the file exists, false otherwise.</returns>
        public static bool CheckFileExists(string path, ExceptionReporter excReporter)
        {
            try
            {
                // The file is opened and closed at once; a file that exists but cannot be read
                // also counts as missing.
                using (var st = File.OpenRead(path)) { }
                return true;
            }
            catch (Exception exc)
            {
                if (excReporter != null)
                {
                    // Exceptions from the reporter are not caught here, unlike in reportException.
                    excReporter(exc);
                }
            }

            return false;
        }
    }

}
