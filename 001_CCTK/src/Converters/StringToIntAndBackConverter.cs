/*
 * Converts a bound value to an int by parsing its string form, with an empty string becoming 0,
 * and converts back with ToString.
 */
using System;
using System.Windows.Data;

namespace CCTK.Converters
{
    /// <summary>
    /// Tweak binding to convert string to int and from int to string
    /// </summary>
    class StringToIntAndBackConverter : IValueConverter
    {
        public object Convert(object val, Type trgtType, object param, System.Globalization.CultureInfo cult)
        {
            // A null value throws here, and a non-numeric string makes Int32.Parse throw.
            string strVal = val.ToString();  

            if (String.IsNullOrEmpty(strVal))
            {
                return 0;
            }
            else
            {
                return Int32.Parse(strVal);
            }

        }

        public object ConvertBack(object val, Type trgtType, object param,
                                   System.Globalization.CultureInfo cult)
        {
            return val.ToString();
        }


    }
}
