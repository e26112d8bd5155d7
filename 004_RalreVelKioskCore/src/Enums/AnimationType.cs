namespace RalreVel.Kiosk.Core.Enums
{
    /// <summary>
    /// Starts at 1; 0 is not a defined member.
    /// </summary>
    public enum AnimationType
    {
        Gif = 1,
        Webm = 2,
    }
}
