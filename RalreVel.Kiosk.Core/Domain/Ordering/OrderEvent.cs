/*
 * One entry in an order's status history, pairing an OrderStatus value with optional free text.
 */
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Core.Domain.Ordering
{
    public class OrderEvent : BaseEntity
    {
        public int? OrderId { get; set; }

        public Order Order { get; set; }

        public OrderStatus OrderStatus { get; set; }

        public string Description { get; set; }
    }
}
