namespace RalreVel.Kiosk.WebServer.Models
{
    /// <summary>
    /// Result item of customer club calls that carry no data (e.g. SetDiscountUsed); only the envelope is read.
    /// </summary>
    public class ZennenexClubDefaultResult
    {
    }
}
