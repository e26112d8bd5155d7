namespace RalreVel.Kiosk.WebServer.Models
{
    /// <summary>
    /// Body of POST api/DiscountCode/SetDiscountUsed: the credit an order takes from a club discount code.
    /// </summary>
    public class ZennenexClubSetDiscountUsedRequest
    {
        public string DiscountCode { get; set; }

        public int InvoiceId { get; set; }

        public string Phone { get; set; }

        public int TotalPrice { get; set; }

        public int? UsedCredit { get; set; }
    }
}
