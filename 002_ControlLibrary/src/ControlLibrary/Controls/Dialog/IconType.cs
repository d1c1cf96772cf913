namespace ControlLibrary.Controls.Dialog
{
    /// <summary>
    /// Information is value 0, so default(IconType) is Information, not None.
    /// </summary>
    public enum IconType
    {
        Information,
        Warning,
        Failure,
        Success,
        None,
        MessageBox,
        Blank,
        Custom
    }
}
