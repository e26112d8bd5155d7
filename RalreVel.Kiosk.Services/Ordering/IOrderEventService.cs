/*
 * Contract for recording order status events, with either an optional text description or a
 * payment result.
 */
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Services.Ordering
{
    public interface IOrderEventService : IService
    {
        void Add(int orderId, OrderStatus status, string description = null);
        void Add(int orderId, OrderStatus status, PaymentResult result);
    }
}
