using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CCTK.UpdateSyscfg
{
    /// <summary> Base class for remote file transfers. </summary>
    internal class RemoteFile
    {
        #region Private - Constants

        private const int HTTP_PORT = 80;
        private const int HTTPS_PORT = 443;
        private const int SMB_PORT = 445;
        private const int FTP_PORT = 21;

        protected const uint ShortJobTimeout = 30;
        protected const uint LongJobTimeout = 3600;

        protected static uint ForegroundDownloadRetryDelay = 10;
        protected static uint BackgroundDownloadRetryDelay = 600;

        /// <summary>
        /// Milliseconds between progress polls during extraction.
        /// </summary>
        protected static readonly int FileExtractionProgressReportInterval = 5000;
        private const string HTTPS = "HTTPS";
        private const string FILE = "FILE";
        private static string ExpandExePath
        {
            get { return Path.Combine(Environment.SystemDirectory, "expand.exe"); }
        }
        /// <summary>
        /// Extracts every file from a cabinet into the target directory, creating it if needed, and
        /// returns true only if expand completed. Progress reports are a fraction of the expected
        /// file count, polled every 5 seconds while expand runs.
        /// </summary>
        public static bool ExtractAllFilesFromCab(string sourceCabFilePath, string targetDirectory,Action<float> progress=null)
        {
            int expandCount;
            if (!Directory.Exists(targetDirectory))
            {
                Directory.CreateDirectory(targetDirectory);
            }

            bool isFileTransferComplete = false;
            if (progress != null)
            {
                try
                {
                    // A first expand -d run lists the contents only to count files. Failure there
                    // only disables progress reporting.
                    expandCount = -1;
                    string DefaultArguments = ("-d \"" + StripQuotes(sourceCabFilePath) + "\"");
                    var expcount = ExecutionFactory.CreateExecution(ExpandExePath, DefaultArguments, true, true, null, false);
                    if(expcount.StartAsync().Result== ExecutionStatus.Completed)
                    expandCount = GetExpandedFileCount(expcount.StandardExecutionOutput, sourceCabFilePath);

                    if (expandCount != -1)
                    {
                        // The polling loop runs until the flag is set after extraction ends. Any
                        // error inside it is only written to the console.
                        Task.Run(async () =>
                        {
                            while (!isFileTransferComplete)
                            {
                                try
                                {
                                    var fileCount = Directory.GetFiles(targetDirectory, "*", SearchOption.AllDirectories).Length;
                                    // Files already in the target directory are counted, so the
                                    // ratio can exceed 1. A count of 0 from the listing divides by
                                    // zero, which gives infinity or NaN.
                                    progress?.Invoke((float)fileCount / (float)expandCount);
                                }
                                catch (Exception ex)
                                {
                                    while (ex.InnerException != null) ex = ex.InnerException;
                                    Console.WriteLine(ex.Message);
                                }
                                await Task.Delay(FileExtractionProgressReportInterval).ConfigureAwait(false);
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    while (ex.InnerException != null) ex = ex.InnerException;
                    Console.WriteLine(ex.Message);
                }
            }
            
            try
            {
                // -r keeps the original names and -f:* takes all files. Quotes are stripped so
                // paths cannot break the quoting.
                string DefaultArguments = ("-r -f:* \"" + StripQuotes(sourceCabFilePath) + "\" \"" + StripQuotes(targetDirectory) + "\"");
                var result= ExecutionFactory.CreateExecution(ExpandExePath, DefaultArguments, true, true, null, false).StartAsync().Result;
                // The flag is set on both paths so the polling task ends.
                isFileTransferComplete = true;
                return result== ExecutionStatus.Completed;
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                Console.WriteLine(ex.Message);
                isFileTransferComplete = true;
                return false;
            }
        }

        private static string StripQuotes(string value)
        {
            return value?.Replace("\"", string.Empty);
        }

        /// <summary>
        /// Returns -1 when there is no output. A "N files total." line is used when present;
        /// otherwise lines prefixed with the cab path are counted.
        /// </summary>
        private static int GetExpandedFileCount(string standardExecutionOutput, string cabFile)
        {
            int fileCount = -1;
            if (string.IsNullOrEmpty(standardExecutionOutput))
            {
                return fileCount;
            }
            var expandOutputLines = standardExecutionOutput.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            //Means verbose
            if (standardExecutionOutput.Contains("files total."))
            {
                // The number is the first space-separated token of the first total line.
                if (int.TryParse(expandOutputLines.First(o => o.Contains("files total.")).Split(' ')[0], out fileCount))
                {
                    return fileCount;
                }
            }


            // The header uses the path exactly as passed, compared without case. A different path
            // spelling counts 0.
            string lineHeader = $"{cabFile}: ";
            var usefulLineCount = expandOutputLines.Count(o => o.StartsWith(lineHeader, StringComparison.InvariantCultureIgnoreCase));
            // Always true, so a listing without matching lines yields 0 rather than -1.
            if (usefulLineCount >= 0)
            {
                fileCount = usefulLineCount;
            }

            return fileCount;
        }
        #endregion Private - Constants
    }

    /// <summary> Creates a wrapper for an execution operation. </summary>
    public class ExecutionFactory
    {
        /// <summary>
        /// Creates a child-execution operation in an OS kernel.
        /// </summary>
        /// <param name="executableBinaryPath">Path to a system command.</param>
        /// <param name="arguments">Arguments to sent to the system command.</param>
        /// <returns>An initialized ExecutionOperation.</returns>
        /// <remarks>The operation can be executed by invoking ExecutionOperation.Start or ExecutionOperation.StartAsync. </remarks>
        public static IExecutionOperation CreateExecution(string executableBinaryPath, string arguments, bool hideWindow = false, bool runAsAdmin = false, string workingDirectory = null, bool ignoreOutput = false)
        {
            // Construction failures are only traced and null is returned, so callers must check
            // for null.
            try
            {
                return new ExecutionOperation(executableBinaryPath, arguments, hideWindow, runAsAdmin, workingDirectory, ignoreOutput);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return null;
        }
    }

    /// <summary> Creates a wrapper for a execution operation. </summary>
    internal sealed class ExecutionOperation : IExecutionOperation
    {
        #region Private - Constants, Delegates, Member Data

        private const string RUN_AS_ADMIN = "runas";
        /// <summary>
        /// Win32 code for a user-declined elevation prompt; it maps to Canceled.
        /// </summary>
        private const int ERROR_CANCELLED = 0x4C7;

        private object _opLock = new object();
        private object _statusLock = new object();

        private System.Diagnostics.Process _process;
        private System.Text.StringBuilder _standardOutput = new System.Text.StringBuilder();
        private System.Text.StringBuilder _standardErrorOutput = new System.Text.StringBuilder();

        private ExecutionStatus _status;
        private int _exitCode = -1;
        #endregion Private - Constants, Delegates, Member Data
        #region Public - Properties

        /// <summary> Gets the unmanaged file location(path) of the process to execute. </summary>
        public string ExecutableBinaryPath { get; private set; }

        /// <summary> Gets the arguments passed with the ExecutableBinaryPath. </summary>
        public string Arguments { get; private set; }

        /// <summary> Gets and sets the working directory of the process to execute. </summary>
        public string WorkingDirectory { get; private set; }

        /// <summary> Gets the current status of this operation. </summary>
        public ExecutionStatus Status
        {
            get { return _status; }
            // Only the writes are locked; reads are not synchronized.
            private set { lock (_statusLock) { _status = value; } }
        }

        /// <summary> Hides the console window. </summary>
        public bool HideWindow { get; private set; }

        /// <summary> Gets the execution running status as admin. </summary>
        public bool RunAsAdmin { get; private set; }

        /// <summary> The ignore command line output </summary>
        public bool IgnoreOutput { get; private set; }

        /// <summary> Gets the output of the last execution. This property is only available when 'HideWindow' is set to true. </summary>
        public string StandardExecutionOutput
        {
            get { return _standardOutput.ToString(); }
        }

        /// <summary> Gets the error of the last execution. This property is only available when 'HideWindow' is set to true. </summary>
        public string ErrorExecutionOutput
        {
            get { return _standardErrorOutput.ToString(); }
        }

        /// <summary> Gets the exit code of the operation. </summary>
        public int ExitCode
        {
            get { return _exitCode; }
        }
        #endregion Public - Properties
        #region Private - Methods

        private void Initialize(string executableFilePath, string arguments, bool hideWindow, bool runAsAdmin, string workingDirectory, bool ignoreOutput)
        {
            ExecutableBinaryPath = executableFilePath;
            Arguments = (arguments != null) ? arguments : string.Empty;
            HideWindow = hideWindow;
            RunAsAdmin = runAsAdmin;
            WorkingDirectory = (workingDirectory != null) ? workingDirectory : string.Empty;
            IgnoreOutput = ignoreOutput;

            ValidateArguments();
            Status = ExecutionStatus.Waiting;
        }

        private void ValidateArguments()
        {
            if (string.IsNullOrEmpty(ExecutableBinaryPath))
            {
                Trace.WriteLine("Null or empty file path, EXEC-OP-01");
                throw new ArgumentNullException("Null or empty file path, EXEC-OP-01");
            }
        }

        /// <summary>
        /// Apply Process.StartInfo infos, such as execution file path, arguments ...
        /// </summary>
        private void ApplyStartInfo()
        {
            if (_process == null) return;

            //Applying Process Info to start process
            _process.StartInfo.FileName = ExecutableBinaryPath;
            _process.StartInfo.Arguments = Arguments;
            _process.StartInfo.WorkingDirectory = WorkingDirectory;

            // Output can only be captured with UseShellExecute off. With the window shown, the
            // shell runs the program and no output is collected.
            if (HideWindow)
            {
                //Tasks to be performed in the background (without a GUI)
                _process.StartInfo.UseShellExecute = false;
                _process.StartInfo.CreateNoWindow = true;
                if (!IgnoreOutput)
                {
                    _process.StartInfo.RedirectStandardOutput = true;
                    _process.StartInfo.RedirectStandardError = true;
                    //The console output of a command line window will be redirected once the process is launched, it will not display in the console window
                    _process.OutputDataReceived += _process_OutputDataReceived;
                    _process.ErrorDataReceived += _process_ErrorDataReceived;
                }
            }
            else
            {
                _process.StartInfo.UseShellExecute = true;
                _process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            }

            if (RunAsAdmin)
            {
                // The runas verb only takes effect with UseShellExecute true, that is, when
                // HideWindow is false.
                _process.StartInfo.Verb = RUN_AS_ADMIN;
            }
        }

        private void _process_ErrorDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            // Null data marks the end of the stream and adds an empty line.
            _standardErrorOutput.AppendLine(e.Data);
        }

        private void _process_OutputDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            _standardOutput.AppendLine(e.Data);
        }

        /// <summary> Start the execution process.</summary>
        private ExecutionStatus StartProcess()
        {
            try
            {
                _process = new Process();
                ApplyStartInfo();

                if (_process.Start())
                {
                    if (HideWindow && !IgnoreOutput)
                    {
                        _process.BeginOutputReadLine();
                        _process.BeginErrorReadLine();
                    }

                    _process.WaitForExit();
                    _exitCode = _process.ExitCode;
                    // The status stays Canceled if a cancel happened while waiting.
                    if (Status == ExecutionStatus.Executing) Status = ExecutionStatus.Completed;
                }
                else
                {
                    Trace.WriteLine("No process is started");
                    Status = ExecutionStatus.Failed;
                }
            }
            catch (Exception ex)
            {
                Debug.Print("EXEC-OP-02: " + ex.Message);
                if (ex is System.ComponentModel.Win32Exception)
                {
                    var win32Exception = (System.ComponentModel.Win32Exception)ex;
                    if (win32Exception.NativeErrorCode == ERROR_CANCELLED)
                        Status = ExecutionStatus.Canceled;
                    else
                        Status = ExecutionStatus.Failed;
                }
                else
                {
                    Status = ExecutionStatus.Failed;
                }
                Debug.Print("status = " + Status.ToString());
            }

            //Close process in any case, without an exception will be thrown
            try
            {
                // Reading is cancelled before Close. If Start threw, these calls fail and are
                // caught below.
                if (HideWindow && !IgnoreOutput)
                {
                    _process.CancelOutputRead();
                    _process.CancelErrorRead();
                }
                _process.Close();
            }
            catch (Exception ex)
            {
                Debug.Print("EXEC-OP-03: " + ex.Message);
            }
            return Status;
        }

        /// <summary> Kill the process manually. </summary>
        private void ForceTerminateProcess()
        {
            // Only an executing operation is killed. An InvalidOperationException usually means
            // the process already exited, so the status stays Canceled.
            if (Status == ExecutionStatus.Executing)
            {
                Status = ExecutionStatus.Canceled;
                try
                {
                    _process.Kill();
                }
                catch (Exception ex)
                {
                    Debug.Print("EXEC-OP-04: " + ex.Message);
                    if (ex is InvalidOperationException)
                    {
                        Status = ExecutionStatus.Canceled;
                    }
                    else
                    {
                        Status = ExecutionStatus.Failed;
                    }
                    Debug.Print("status = " + Status.ToString());
                }
            }
        }

        #endregion Private - Methods
        #region Public Members

        /// <summary> Instantiate the stub execution operation with an execution binary to run. </summary>
        /// <param name="executableFilePath"> Directory path to the execution binary. </param>
        /// <param name="arguments">Arguments to send to the execution binary. </param>
        public ExecutionOperation(string executableFilePath, string arguments, bool hideWindow = false, bool runAsAdmin = false, string workingDirectory = null, bool ignoreOutput = false)
        {
            Initialize(executableFilePath, arguments, hideWindow, runAsAdmin, workingDirectory, ignoreOutput);
        }

        /// <summary>
        /// Start the process asynchronous.
        /// </summary>
        /// <returns>Process run status.</returns>
        /// <remarks>for console app, need to use .Result to block until task is complete</remarks>
        public System.Threading.Tasks.Task<ExecutionStatus> StartAsync()
        {
            // Returns null instead of throwing when not Waiting, so each operation runs at most
            // once.
            lock (_opLock)
            {
                if (Status == ExecutionStatus.Waiting)
                {
                    Status = ExecutionStatus.Executing;
                    return System.Threading.Tasks.Task<ExecutionStatus>.Factory.StartNew(StartProcess);
                }

                Debug.Print("Return null if the operation is in execution.");
                return null;
            }
        }

        /// <summary> Start the process synchronously.</summary>
        public ExecutionStatus Start()
        {
            // Unlike StartAsync, this check is not done under the lock.
            if (Status == ExecutionStatus.Waiting)
            {
                Status = ExecutionStatus.Executing;
                return StartProcess();
            }

            throw new InvalidOperationException("Cannot start the operation not in " + ExecutionStatus.Waiting.ToString() + " status");
        }

        /// <summary> Cancel the operation asynchronous.</summary>
        public void CancelAsync()
        {
            lock (_opLock)
            {
                ForceTerminateProcess();
            }
        }
        #endregion Public Members
    }
}
