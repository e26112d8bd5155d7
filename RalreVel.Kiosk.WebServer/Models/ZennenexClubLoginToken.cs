namespace RalreVel.Kiosk.WebServer.Models
{
    /// <summary>
    /// Result of the customer club's login: the bearer token for later calls.
    /// </summary>
    public class ZennenexClubLoginToken
    {
        public string Token { get; set; }
    }
}
