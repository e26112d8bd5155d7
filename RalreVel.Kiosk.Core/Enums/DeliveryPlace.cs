/*
 * Where an order is delivered, stored as a byte; In is 0 and so the default.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum DeliveryPlace : byte
    {
        In = 0,
        Out = 1
    }
}
