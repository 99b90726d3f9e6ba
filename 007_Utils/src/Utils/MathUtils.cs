/*
 * Static helpers that clamp integers into a range, step a number held as text by one within that
 * range, convert bytes to whole megabytes, format a date as a stamp and turn a byte array into a
 * hex string. IncrementDecrementNumber first parses and clamps the text through ValidateNumber,
 * then moves one step without leaving the range.
 */
using System;
using System.Text;

namespace Utils
{
    /// <summary>
    /// Represent math extended utils
    /// </summary>
    public static class MathUtils
    {
        #region public methods

        public static long BytesToMegabytes(long bytes)
        {
            // Integer division by 1024 * 1024 truncates, so 1572864 bytes gives 1.
            return bytes / 1048576;
        }

        public static int IncrementDecrementNumber(string num, int minValue, int maxVal, bool increment)
        {
            int value = ValidateNumber(num, minValue, maxVal);
            if (increment)
            {
                // With range 0..10, "10" stays 10 and "abc" becomes 1.
                value = Math.Min(value + 1, maxVal);
            }
            else
            {
                value = Math.Max(value - 1, minValue);
            }
            return value;

        }

        public static int ValidateNumber(string newNum, int minValue, int maxValue)
        {
            int intNum;
            if (!int.TryParse(newNum, out intNum))
            {
                // Treats the text as 0 and clamps it into minValue..maxValue.
                return ValidateNumber(0, minValue, maxValue);
            }
            return ValidateNumber(intNum, minValue, maxValue);
        }
        public static int ValidateNumber(int newNum, int minValue, int maxValue)
        { 
            newNum = Math.Max(newNum, minValue);
            // Applied after Max, so when minValue exceeds maxValue the result is maxValue.
            newNum = Math.Min(newNum, maxValue);
            return newNum;
        }

        public static string GetStringedTimestamp(DateTime? value = null)
        {
            if (value == null)
                value = DateTime.Now;

            // Two-digit year, month and day, six digits in all.
            return value.Value.ToString("yyMMdd");
        }

        public static string ConvertHashTable(byte[] table)
        {
            var sBuilder = new StringBuilder();
            foreach (byte t in table)
            {
                // Each byte becomes two lowercase hex digits, so 255 gives "ff" and the result is
                // twice the array length.
                sBuilder.AppendFormat("{0:x2}", t);
            }
            return sBuilder.ToString();
        }

        #endregion
    }
}
