namespace RalreVel.Kiosk.Core.Enums
{
    /// <summary>
    /// Starts at 1, so default(0) is undefined.
    /// </summary>
    public enum SplashMode
    {
        Simple = 1,
        ThreePart = 2
    }
}
