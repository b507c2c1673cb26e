// Stand-in for the maker's Dld.Util.DldStr (not available): VB-style string helpers, positions 1-based,
// numbers written and read with "." as the decimal point. Only the members the program calls.
using System;
using System.Globalization;

namespace Dld.Util
{
    public static class DldStr
    {
        public static string Mid(string s, int start) => Mid(s, start, int.MaxValue);

        public static string Mid(string s, int start, int length)
        {
            if (string.IsNullOrEmpty(s) || start > s.Length || length <= 0) return "";
            if (start < 1) start = 1;
            return s.Substring(start - 1, Math.Min(length, s.Length - start + 1));
        }

        public static string Left(string s, int length) => Mid(s, 1, length);

        public static string Right(string s, int length)
        {
            if (string.IsNullOrEmpty(s) || length <= 0) return "";
            return length >= s.Length ? s : s.Substring(s.Length - length);
        }

        public static int Asc(string s) => string.IsNullOrEmpty(s) ? 0 : s[0];

        public static string Chr(int code) => ((char)code).ToString();

        public static string LTrim(string s) => s?.TrimStart(' ') ?? "";

        public static string RTrim(string s) => s?.TrimEnd(' ') ?? "";

        /// <summary>VB Str: a leading space stands for the sign of a positive number.</summary>
        public static string Str(int n) => n < 0 ? n.ToString(CultureInfo.InvariantCulture) : " " + n.ToString(CultureInfo.InvariantCulture);

        /// <summary>1-based position of find in s from start, 0 when absent.</summary>
        public static int InStr(int start, string s, string find)
        {
            if (string.IsNullOrEmpty(s) || start > s.Length) return 0;
            return s.IndexOf(find, Math.Max(start, 1) - 1, StringComparison.Ordinal) + 1;
        }

        public static bool IsNumeric(string s)
            => double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out _)
               || double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _);

        /// <summary>VB Val: the number at the start of the text ("." as the decimal point), 0 if none.</summary>
        public static double Val(string s)
        {
            if (s == null) return 0;
            s = s.Replace(" ", "").Replace("\t", "");
            int i = 0;
            if (i < s.Length && (s[i] == '-' || s[i] == '+')) i++;
            while (i < s.Length && char.IsDigit(s[i])) i++;
            if (i < s.Length && s[i] == '.') { i++; while (i < s.Length && char.IsDigit(s[i])) i++; }
            double d;
            return double.TryParse(s.Substring(0, i), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        public static bool IsDate(string s) => DateTime.TryParse(s, out _);

        public static string Hex(int n) => n.ToString("X");

        public static string ToHex(int n) => n.ToString("X2");

        public static int HexToDec(string s)
        {
            int n;
            return int.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out n) ? n : 0;
        }

        /// <summary>Binary digits of n, at least 8.</summary>
        public static string DecToBin(int n) => Convert.ToString(n, 2).PadLeft(8, '0');

        public static string FormatZaFP(double value, string format = "0.00") => value.ToString(format, CultureInfo.InvariantCulture);

        public static string FormatZaFP(decimal value, string format = "0.00") => value.ToString(format, CultureInfo.InvariantCulture);
    }
}
