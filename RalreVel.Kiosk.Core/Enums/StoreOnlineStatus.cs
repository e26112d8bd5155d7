namespace RalreVel.Kiosk.Core.Enums
{
    /// <summary>
    /// Disabled (0) is the default for a new Store.
    /// </summary>
    public enum StoreOnlineStatus : byte
    {
        Disabled = 0,
        UpAndRunning = 1,
        Closed = 2
    }
}
