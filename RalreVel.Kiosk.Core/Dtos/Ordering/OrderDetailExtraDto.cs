/*
 * Chosen extra of an order line, mapped from OrderDetailExtra.
 */
namespace RalreVel.Kiosk.Core.Dtos.Ordering
{
    public class OrderDetailExtraDto
    {
        public int? ExtraId { get; set; }

        public string ExtraName { get; set; }

        public int? Price { get; set; }
    }
}
