/*
 * Point-of-sale provider kinds numbered 1 to 6, so the default 0 has no name.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum PaymentPosType
    {
        EghtesadeNovin = 1,
        Saderat = 2,
        Melli = 3,
        Saman = 4,
        Parsian = 5,
        BehPardakht = 6
    }
}
