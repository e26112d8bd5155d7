namespace RalreVel.Kiosk.Printer.Helpers
{
    public class StringUtility
    {
        public static string GetCommaDelimitedNumber(string StrIn)
        {
            int _len = StrIn.Length;
            int _ctr;
            int _nxt3 = 0;
            string _retStr = "";

            // An empty input prints as "0" because the loop below adds nothing.
            if (_len == 0)
            {
                _retStr = "0";
            }

            // Walks from the rightmost character and adds a comma before every third one, so
            // "1234567" becomes "1,234,567".
            for (_ctr = _len; _ctr > 0; _ctr--)
            {
                if (_nxt3 == 3)
                {
                    _retStr = "," + _retStr;
                    _nxt3 = 0;
                }
                _retStr = StrIn.Substring(_ctr - 1, 1) + _retStr;
                _nxt3++;
            }
            return _retStr;
        }

        public static string TrimLongStringLength(string strIn, int len)
        {
            int lenIn = strIn.Length;
            // Keeps only the first len characters; a string exactly len long comes back unchanged.
            if (lenIn >= len)
            {
                int d = lenIn - len;
                strIn = strIn.Substring(0, strIn.Length - d);
                return strIn;
            }

            return strIn;
        }

    }
}
