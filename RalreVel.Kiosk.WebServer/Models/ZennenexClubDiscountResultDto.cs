namespace RalreVel.Kiosk.WebServer.Models
{
    /// <summary>
    /// Result of GET api/DiscountCode/GetDiscount: the discount the code still gives for the asked total.
    /// </summary>
    public class ZennenexClubDiscountResultDto
    {
        public int RemainDiscount { get; set; }

        public string Phone { get; set; }
    }
}
