namespace RalreVel.Kiosk.Core.Enums
{
    /// <summary>
    /// Starts at 1, so default(0) is not a defined member.
    /// </summary>
    public enum PaymentAccountType
    {
        Single = 1,
        Share = 2
    }
}
