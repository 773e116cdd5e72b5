using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SCFilterDesigner
{
    /// <summary>
    /// Converts strings with units into real numbers and vise versa.
    /// </summary>
    public class UnitConvert
    {
        /// <summary>
        /// Converts a string into a real number including (case sensitive) the unit.
        /// </summary>
        /// <remarks>
        /// String may contain a value without a unit: New Value: XXX. 
        /// In this case the resulting value is the anticipated one.
        /// </remarks>
        /// <example>
        /// StringToValue("6.781pF") = 6.781e-12.
        /// </example>
        /// <param name="str">The string to convert.</param>
        /// <returns>The doubel of the input string.</returns>
        public static double StringToValue(string str)
        {
            // Checked first because the non-digit last character of the NaN text would otherwise
            // be stripped as a prefix and the rest would fail to parse.
            if (str == Double.NaN.ToString())
                return Double.NaN;
            
            // TryParse overwrites this, with 0 when parsing fails.
            double val = Double.NaN;
            
            // Requires a non-empty string. Only the last character is taken as a prefix, e.g.
            // "6.781p" gives 6.781e-12.
            if (Char.IsDigit(str[str.Length - 1]))
                Double.TryParse(str, out val);
            else
                Double.TryParse(str.Remove(str.Length - 1), out val);
           

            char unit = str[str.Length - 1];

            // Case sensitive: 'm' is 1e-3, 'M' is 1e6. Any other last character leaves the parsed
            // value unscaled.
            switch (unit)
            {
                case 'E':
                    val *= 1.0e15;
                    break;
                case 'T':
                    val *= 1.0e12;
                    break;
                case 'G':
                    val *= 1.0e9;
                    break;
                case 'M':
                    val *= 1.0e6;
                    break;
                case 'K':
                case 'k':
                    val *= 1.0e3;
                    break;
                case 'm':
                    val *= 1.0e-3;
                    break;
                case 'u':
                case 'µ':  // unicode -> greek my
                    val *= 1.0e-6;
                    break;
                case 'n':
                    val *= 1.0e-9;
                    break;
                case 'p':
                    val *= 1.0e-12;
                    break;
                case 'f':
                    val *= 1.0e-15;
                    break;
                case 'a':
                    val *= 1.0e-18;
                    break;
            }

            return val;
        }

        /// <summary>
        /// Converts a double into a string including unit.
        /// </summary>
        /// <example>
        /// StringToValue(6.781e-12, "F") -> "6.781pF"
        /// </example>
        /// <param name="val">The double to convert.</param>
        /// <param name="format">The format that is used to format the resulting string.</param>
        /// <returns>A string representing the double with unit.</returns>
        public static string ValueToString(double val, string format)
        {
            string result;

            // NaN is returned as its plain text, which StringToValue recognizes before any
            // parsing.
            if (Double.IsNaN(val))
                return val.ToString();

            // Zero is handled apart because Log10(0) is negative infinity.
            if (val == 0.0)
                return val.ToString(format);

            if (val < 0.0)
                result = "-";
            else
                result = "";

            // The cast truncates toward zero: 6.781e-12 gives Log10 -11.17 and n = -11, so the
            // loop picks -12 for "6.781p"; 0.5 gives n = 0 and no prefix.
            int n = (int)Math.Log10(Math.Abs(val));

            // Steps run from largest to smallest, so the first exponent not above n is used;
            // magnitudes of 1e18 and above keep 'E' with a mantissa of 1000 or more.
            for (int i = 15; i >= -18; i -= 3)
            {
                if (n >= i)
                {
                    val /= Math.Pow(10, i);
                    result = val.ToString(format);
                    switch (i)
                    {
                        case 15:
                            result += 'E';
                            break;
                        case 12:
                            result += 'T';
                            break;
                        case 9:
                            result += 'G';
                            break;
                        case 6:
                            result += 'M';
                            break;
                        case 3:
                            result += 'k';
                            break;
                        case 0:
                            //no unit here
                            break;
                        case -3:
                            result += 'm';
                            break;
                        case -6:
                            result += 'u';
                            break;
                        case -9:
                            result += 'n';
                            break;
                        case -12:
                            result += 'p';
                            break;
                        case -15:
                            result += 'f';
                            break;
                        case -18:
                            result += 'a';
                            break;
                    }
                    break;
                }
            }

            return result;
        }
    }
}
