/*
 * Outcome of placing an order: the order id and a message.
 */
namespace RalreVel.Kiosk.Core.Domain.Ordering
{
    public class OrderResult
    {
        public int OrderId { get; set; }

        public string Message { get; set; }
    }
}
