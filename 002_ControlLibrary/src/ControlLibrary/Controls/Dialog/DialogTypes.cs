/*
 * Lists dialog layout variants; Normal has value 0, so default(DialogTypes) is Normal.
 */
namespace ControlLibrary.Controls.Dialog
{
    public enum DialogTypes
    {
        Normal,
        NoHeader,
        NoFooter,
        NoHeaderOrFooter,
        NoHeaderOrFooterOrIcon,
        Input_Dialogue,
        One_Button_No_Icon
    }
}
