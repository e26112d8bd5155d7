using System;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Core.Helpers
{
    public static class DateHelper
    {
        /// <summary>
        /// Today as a DayInWeek; both number the days from Sunday = 0.
        /// </summary>
        public static DayInWeek ToDayInWeek()
        {
            return (DayInWeek)DateTime.Now.DayOfWeek;
        }
    }
}
