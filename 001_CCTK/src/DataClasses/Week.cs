namespace CCTK.DataClasses
{
    /// <summary>
    /// The days of the battery and peak-shift schedules, in the order of their tabs.
    /// </summary>
    public enum Week
    {
        SUNDAY,
        MONDAY,
        TUESDAY,
        WEDNESDAY,
        THURSDAY,
        FRIDAY,
        SATURDAY
    }
}
