namespace RalreVel.Kiosk.Core.Enums
{
    /// <summary>
    /// UnKnown (0) is the value an unset field holds.
    /// </summary>
    public enum PaymentFailureReason
    {
        UnKnown = 0,
        GlobalError = 1,
        ConnectionError = 2,
        Timeout = 3,
        BadInputData = 4,
        BadSwipeCard = 5,
        CanceldByUser = 6,
        IncorrectPassword = 7,
        AccountBalanceInsufficient = 8,
        CardValidationDateExpired = 9,
        InvalidCard = 10,
        InvalidTerminal = 11,
        PriceOverflow = 12,
        TooManyIncorrectPassword = 13,
    }
}
