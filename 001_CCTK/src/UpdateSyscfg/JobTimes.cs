/*
 * Gives a job's creation, modification and transfer-completion times as DateTime values. Each is
 * converted from the stored BG_JOB_TIMES field by Utils.FileTime2DateTime on every read, and the
 * stored value is set only at construction.
 */
namespace CCTK.UpdateSyscfg
{
    using System;

    public class JobTimes
    {
        BG_JOB_TIMES jobTimes;

        internal JobTimes(BG_JOB_TIMES jobTimes)
        {

            this.jobTimes = jobTimes;
        }

        public DateTime CreationTime
        {
            get
            {
                return Utils.FileTime2DateTime(jobTimes.CreationTime);
            }
        }
        public DateTime ModificationTime
        {
            get
            {
                return Utils.FileTime2DateTime(jobTimes.ModificationTime);
            }
        }
        public DateTime TransferCompletionTime
        {
            get
            {
                return Utils.FileTime2DateTime(jobTimes.TransferCompletionTime);
            }
        }
    }
}
