/*
 * Splash screen modes numbered from 1, so 0 has no name.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum SplashMode
    {
        Static = 1,
        Dynamic = 2
    }
}
