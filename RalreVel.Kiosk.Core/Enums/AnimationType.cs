/*
 * Media kinds numbered from 1, so the default 0 has no name.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum AnimationType
    {
        Image = 1,
        Video = 2,
    }
}
