/*
 * Operator decisions on an order, stored as a byte; Created is 0, the default.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum OrderStatusType : byte
    {
        Created = 0,
        AcceptedByOperator = 1,
        RejectedByOperator = 2,
        EditedAndAcceptedByOperator = 3,
        AutoAccepted = 4
    }
}
