/*
 * Lists the reasons a card payment can fail, from connection and timeout problems to card,
 * password and terminal errors, as plain int values.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    /// <summary>
    /// Unknown (0) is the value an unset field holds.
    /// </summary>
    public enum PaymentFailureReason
    {
        Unknown = 0,
        /// <summary>
        /// OtherReason is an explicit catch-all, unlike Unknown, which only marks an unset field.
        /// </summary>
        OtherReason = 1,
        FailedToConnectToServer = 2,
        Timeout = 3,
        InvalidOrBrokenData = 4,
        CardNotProperlyReaded = 5,
        ClientAbortedTransaction = 6,
        WrongPassword = 7,
        InsufficientInventory = 8,
        CardExpired = 9,
        InvalidCard = 10,
        InvalidTerminal = 11,
        ExceedFromMaximumTransactionAmount = 12,
        ExceedFromMaximumPasswordLimit = 13,
    }
}
