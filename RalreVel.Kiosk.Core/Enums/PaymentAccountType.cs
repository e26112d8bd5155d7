/*
 * Which payment account applies, numbered from 1, so 0 has no name.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum PaymentAccountType
    {
        DefaultAccount = 1,
        PerStore = 2
    }
}
