/*
 * Payment outcome numbered from 1, so an unset value of 0 has no name.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum PaymentResultType
    {
        Succeed = 1,
        Failed = 2
    }
}
