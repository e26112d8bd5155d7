/*
 * Parses a time range written as two HH:mm values joined by a hyphen into a pair of DateTime
 * bounds.
 */
using System;
using System.Globalization;

namespace RalreVel.Kiosk.Core.Domain.General
{
    public class AllowTimes
    {
        public DateTime FromDateTime;
        public DateTime ToDateTime;

        /// <summary>
        /// For "16:00-18:00" this gives 16:00 and 18:00 on the current date, because the format
        /// carries no date part. Input without a hyphen throws IndexOutOfRangeException. A part not
        /// in HH:mm throws FormatException. Any parts after the second are ignored, and nothing
        /// here compares or orders the two bounds.
        /// </summary>
        public AllowTimes(string input /* 16:00-18:00 */)
        {

            var splittedTimes = input.Split('-');

            this.FromDateTime = DateTime.ParseExact(splittedTimes[0], "HH:mm", CultureInfo.InvariantCulture);

            this.ToDateTime = DateTime.ParseExact(splittedTimes[1], "HH:mm", CultureInfo.InvariantCulture);
        }
    }
}
