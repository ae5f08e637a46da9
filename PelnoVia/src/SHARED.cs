using System;
using System.Globalization;

namespace PelnoVia
{
    /// <summary>居民身份证号码校验 (GB 11643-1999).</summary>
    internal static class SHARED
    {
        /// <summary>GB 11643: weights of the first 17 digits (2^(18-i) mod 11).</summary>
        private static readonly int[] Weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };

        /// <summary>The check character for the remainder 0..10 of the weighted sum.</summary>
        private const string CheckChars = "10X98765432";

        /// <summary>
        /// True when code is a valid identity-card number: 18 characters (17 digits and a check character,
        /// digit or X, that agrees with GB 11643's ISO 7064 MOD 11-2 computation), or the older 15 digits
        /// (no check character; the birth date is 19YYMMDD). The first two digits must be a province code
        /// (11..82) and the birth date a real date not in the future.
        /// </summary>
        public static bool CheckIDCard(string code)
        {
            if (code == null) return false;
            code = code.Trim().ToUpper();
            if (code.Length == 18)
            {
                for (int i = 0; i < 17; i++)
                {
                    if (code[i] < '0' || code[i] > '9') return false;
                }
                if (!ValidProvince(code) || !ValidBirth(code.Substring(6, 8))) return false;
                return code[17] == CheckChar(code);
            }
            if (code.Length == 15)
            {
                foreach (char c in code)
                {
                    if (c < '0' || c > '9') return false;
                }
                return ValidProvince(code) && ValidBirth("19" + code.Substring(6, 6));
            }
            return false;
        }

        /// <summary>The check character of an 18-digit number from its first 17 digits.</summary>
        public static char CheckChar(string code17)
        {
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                sum += (code17[i] - '0') * Weights[i];
            }
            return CheckChars[sum % 11];
        }

        private static bool ValidProvince(string code)
        {
            int p = (code[0] - '0') * 10 + (code[1] - '0');
            return p >= 11 && p <= 82;
        }

        private static bool ValidBirth(string yyyymmdd)
        {
            DateTime birth;
            if (!DateTime.TryParseExact(yyyymmdd, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birth)) return false;
            return birth.Year >= 1800 && birth <= DateTime.Today;
        }
    }
}
