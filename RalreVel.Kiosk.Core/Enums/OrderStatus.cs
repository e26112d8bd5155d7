/*
 * Steps an order passes through, from placing and payment to printing, each with a failure value;
 * 0 means undefined.
 */
namespace RalreVel.Kiosk.Core.Enums
{
    public enum OrderStatus : byte
    {
        UnDefined = 0,
        WaitingForPlace = 1,
        CheckStoreStatus = 2,
        PaymentInProgress = 3,
        FailedToPaid = 4,
        Paid = 5,
        PlacingInProgress = 6,
        FailedToPlace = 7,
        Placed = 8,
        GoingToPrint = 9,
        PrintInProgress = 10,
        PrintFailed = 11,
        PrintSuccessful = 12
    }
}
