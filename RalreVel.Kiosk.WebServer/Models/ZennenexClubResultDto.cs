using System.Collections.Generic;

namespace RalreVel.Kiosk.WebServer.Models
{
    /// <summary>
    /// Envelope of every customer club answer.
    /// </summary>
    public class ZennenexClubResultDto<T>
    {
        public bool IsSuccessfull { get; set; }

        public string ErrorMessage { get; set; }

        public List<T> Results { get; set; }
    }
}
