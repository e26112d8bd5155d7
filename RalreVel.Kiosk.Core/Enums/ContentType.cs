/*
 * Media kind of a content file, stored as a byte; Picture is 0, the default.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum ContentType : byte
    {
        Picture = 0,
        Audio = 1,
        Video = 2
    }
}
