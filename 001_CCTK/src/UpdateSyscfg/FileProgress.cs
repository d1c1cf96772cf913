/*
 * Exposes the byte counts and completion flag from a BG_FILE_PROGRESS value as read-only
 * properties. The value is stored once at construction and never changed here, so later progress
 * needs a new FileProgress.
 */
namespace CCTK.UpdateSyscfg
{
    public class FileProgress
    {
        BG_FILE_PROGRESS fileProgress;

        internal FileProgress(BG_FILE_PROGRESS fileProgress)
        {
            this.fileProgress = fileProgress;
        }
        public ulong BytesTotal
        {
            get
            {
                // A total of ulong.MaxValue is reported as 0 rather than passed through.
                if (fileProgress.BytesTotal == ulong.MaxValue)
                {
                    return 0;
                }
                return fileProgress.BytesTotal;
            }
        }
        public ulong BytesTransferred
        {
            get
            {
                return fileProgress.BytesTransferred;
            }
        }
        public bool Completed
        {
            get
            {
                return System.Convert.ToBoolean(fileProgress.Completed);
            }
        }
    }
}
