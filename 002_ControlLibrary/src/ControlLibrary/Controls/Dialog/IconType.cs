namespace ControlLibrary.Controls.Dialog
{
    /// <summary>
    /// None is last, so default(IconType) is Information, not None.
    /// </summary>
    public enum IconType
    {
        Information,
        Warning,
        Failure,
        Success,
        None
    }
}
