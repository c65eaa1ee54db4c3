using System.Globalization;
using System.Linq;

namespace ElsaRia.class_models.utilities
{
    public static class FormatUtils
    {
        private static readonly NumberFormatInfo numberFormat = new NumberFormatInfo { NumberGroupSeparator = "." };

        /// <summary>
        /// Writes '.' between thousands, e.g. 1500 gives "1.500".
        /// </summary>
        public static string formatCurrency(int value)
        {
            return value.ToString("#,0", numberFormat);
        }

        /// <summary>
        /// Formats text that may already be formatted, so "1.500" gives "1.500" again.
        /// </summary>
        public static string formatCurrency(string text)
        {
            return formatCurrency((int)parseCurrency(text));
        }

        /// <summary>
        /// Reads the digits of the text, ignoring separators and any '+', e.g. "1.500" gives 1500.
        /// A leading '-' makes it negative.
        /// </summary>
        public static long parseCurrency(string text)
        {
            string digits = new string(text.Where(char.IsDigit).ToArray());
            if (digits == string.Empty)
                return 0;

            long value = long.Parse(digits);
            return text.TrimStart().StartsWith("-") ? -value : value;
        }
    }
}
