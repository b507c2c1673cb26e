// Stand-in for the maker's Norvovik.Util.NorvovikStr (not available): string helpers the program calls.
using System.Globalization;

namespace Norvovik.Util
{
    public static class NorvovikStr
    {
        /// <summary>True when the text reads as a number (current culture, sign and decimals allowed).</summary>
        public static bool IsNumeric(string text)
        {
            return double.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out _);
        }
    }
}
