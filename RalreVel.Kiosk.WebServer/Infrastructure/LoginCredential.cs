namespace RalreVel.Kiosk.WebServer.Infrastructure
{
    /// <summary>
    /// Body of the customer club's login (POST api/User/LoginByCredential).
    /// </summary>
    public class LoginCredential
    {
        public string CustomerId { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
