using Torritix.Clarity.Controls;
using System.Windows;

namespace CCTK.UtilityClasses
{
    class DynamicButtonSizeChange
    {
        int text1_lgth;
        int text2_lgth;
        int text3_lgth;
        private bool _isLoaded;
        public static double width;

        /// <summary>
        /// This Constructor is used to Align the Width and Padding of the buttons
        /// </summary>
        /// <param name="btn1"></param>
        /// <param name="btn2"></param>
        public DynamicButtonSizeChange(ref Torritix_Button btn1, ref Torritix_Button btn2)
        {
            if (btn1 != null)
            {
                text1_lgth = btn1.Content.ToString().Length;
            }
            if (btn2 != null)
            {
                text2_lgth = btn2.Content.ToString().Length;
            }

            // The button with the longer caption gets 10 padding on each side and sets the width.
            // Both buttons end up at its ActualWidth plus 20, e.g. 80 gives 100 each.
            if (text1_lgth > text2_lgth)
            {
                
                btn1.Padding = new Thickness(10, 0, 10, 0);
                btn2.Width = btn1.ActualWidth + 20;
                btn1.Width = btn2.Width;
            }
            else
            {
                btn2.Padding = new Thickness(10, 0, 10, 0);
                btn1.Width = btn2.ActualWidth + 20;
                btn2.Width = btn1.Width;
            }
        }


        /// <summary>
        /// This Constructor is used to get the button with maximum desired width
        /// </summary>
        /// <param name="btn1Content"></param>
        /// <param name="btn2Content"></param>
        /// <param name="btn3Content"></param>
        /// <param name="width"></param>
       public DynamicButtonSizeChange(string btn1Content, string btn2Content, string btn3Content, ref double width)
        {
            // The longest caption is measured. On a tie for longest, the earlier caption is
            // measured, e.g. "OK", "Cancel", "Cancel" measures btn2Content.
            string text = btn1Content;

            // An empty caption counts as length 0.
            if (btn1Content!= string.Empty)
            {
                text1_lgth = btn1Content.Length;
            }
            if (btn2Content != string.Empty)
            {
                text2_lgth = btn2Content.Length;
            }
            if (btn3Content != string.Empty)
            {
                text3_lgth = btn3Content.Length;
            }
            if (text1_lgth > text2_lgth && text1_lgth > text3_lgth)
            {
                text = btn1Content;
            }
            if (text2_lgth > text1_lgth && text2_lgth >= text3_lgth)
            {
                text = btn2Content;
            }
            if (text3_lgth > text1_lgth && text3_lgth > text2_lgth)
            {
                text = btn3Content;
            }
            Torritix_Button button = new Torritix_Button() { Content= text };
            // Measuring with unbounded space gives the width the caption wants, without the button
            // ever joining a visual tree.
            button.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            width = button.DesiredSize.Width;
        }
    }
}
