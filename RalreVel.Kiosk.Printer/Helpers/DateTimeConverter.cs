/*
 * Converts a DateTime into Persian calendar text by reading its year, month and day through
 * PersianCalendar and joining them with slashes. One method also appends the time of day, and the
 * other returns the date alone.
 */
using System;
using System.Globalization;

namespace RalreVel.Kiosk.Printer.Helpers
{
    public class DateTimeConverter
    {
        public static string GetJalaliLongDateStr(DateTime inDate)
        {
            PersianCalendar pc = new PersianCalendar();
            int yr = pc.GetYear(inDate);
            int mo = pc.GetMonth(inDate);
            int da = pc.GetDayOfMonth(inDate);
            // Numbers are not zero-padded, so month 3 and day 7 appear as "3/7". The time comes
            // from the DateTime itself in 24-hour form.
            return yr + "/" + mo + "/" + da + " " + inDate.ToString("HH:mm");
        }

        public static string GetJalaliDateStr(DateTime inDate)
        {
            PersianCalendar pc = new PersianCalendar();
            int yr = pc.GetYear(inDate);
            int mo = pc.GetMonth(inDate);
            int da = pc.GetDayOfMonth(inDate);
            return yr + "/" + mo + "/" + da;
        }
    }
}
