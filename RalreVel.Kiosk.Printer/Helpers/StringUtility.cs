/*
 * Formats text for printing: one method groups digits with commas, and the other cuts a string
 * down to a maximum length.
 */
namespace RalreVel.Kiosk.Printer.Helpers
{
    public class StringUtility
    {
        public static string GetCommaDelimitedNumber(string strIn)
        {
            int len = strIn.Length;
            int ctr;
            int digitsInGroup = 0;
            string retStr = "";

            if (len == 0)
            {
                retStr = "0";
            }

            // The loop walks from the last character to the first, adding a comma before every
            // full group of three, so "1234567" becomes "1,234,567". Empty input skips the loop
            // and returns "0".
            for (ctr = len; ctr > 0; ctr--)
            {
                if (digitsInGroup == 3)
                {
                    retStr = "," + retStr;
                    digitsInGroup = 0;
                }
                retStr = strIn.Substring(ctr - 1, 1) + retStr;
                digitsInGroup++;
            }
            return retStr;
        }

        public static string TrimLongStringLength(string strIn, int len)
        {
            int lenIn = strIn.Length;
            if (lenIn >= len)
            {
                // Cutting off the surplus d characters keeps the first len characters. For
                // "abcdef" with len 4, d is 2 and the result is "abcd".
                int d = lenIn - len;
                strIn = strIn.Substring(0, strIn.Length - d);
                return strIn;
            }

            return strIn;
        }

    }
}
