/*
 * Store software kinds, stored as a byte, with a single value at 0.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum SoftwareType : byte
    {
        Zennenex = 0
    }
}
