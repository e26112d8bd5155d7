/*
 * Days numbered 0 for Sunday to 6 for Saturday, as in System.DayOfWeek, with 7 meaning every day.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum DayInWeek : byte
    {
        Sunday = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        AllDays = 7
    }
}
