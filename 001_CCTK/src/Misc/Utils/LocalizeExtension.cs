using System;
using System.Windows.Markup;

namespace CCTK.Misc.Utils
{
    /// <summary>
    /// Gives the program's localized string for a resource key, as in
    /// {utils:Localize TextID=L_OkButton}.
    /// </summary>
    public class LocalizeExtension : MarkupExtension
    {
        public string TextID { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return App.rm.GetString(TextID);
        }
    }
}
