namespace RalreVel.Kiosk.WebServer.Models
{
    /// <summary>
    /// What every page controller knows of its request: the device (its user agent).
    /// </summary>
    public class BaseArg
    {
        public string Device { get; set; }
    }
}
