/*
 * Maps eight culture names to integer codes, filled in by the constructor, so each instance builds
 * its own dictionary.
 */
using System.Collections.Generic;

namespace CCTK.UtilityClasses
{
    class LID_Value_InAppFeedBack
    {
        /// <summary>
        /// Keys use the default case-sensitive comparer, so "en-us" is not found.
        /// </summary>
        public Dictionary<string, int> dictionary = new Dictionary<string, int>();

        public LID_Value_InAppFeedBack()
        {
            dictionary.Add("en-US", 1);
            dictionary.Add("fr-FR", 2);
            dictionary.Add("es-ES", 3);
            dictionary.Add("de-DE", 5);
            dictionary.Add("zh-CN", 6);
            dictionary.Add("ja-JP", 8);
            dictionary.Add("it-IT", 11);
            dictionary.Add("nl-NL", 13);
        }
    }
}
