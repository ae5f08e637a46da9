using System;
using System.Globalization;

namespace PelnoVia
{
    /// <summary>Lenient conversions of database values.</summary>
    internal static class convert
    {
        /// <summary>
        /// The value as an int: null, DBNull and text that is not a number give 0 (so a NULL SUM() counts as
        /// 0); numbers and numeric text are rounded to the nearest integer.
        /// </summary>
        public static int toint(object value)
        {
            if (value == null || value is DBNull) return 0;
            if (value is int) return (int)value;
            if (value is bool) return (bool)value ? 1 : 0;
            double d;
            if (value is IConvertible && !(value is string))
            {
                try
                {
                    d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            else if (!double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return 0;
            }
            if (double.IsNaN(d) || d > int.MaxValue || d < int.MinValue) return 0;
            return (int)Math.Round(d, MidpointRounding.AwayFromZero);
        }
    }
}
