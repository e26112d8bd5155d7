namespace RalreVel.Kiosk.Core.Enums
{
    /// <summary>
    /// Order steps in sequence. Each attempt step is followed by a failure or success step, and the
    /// numbers are persisted.
    /// </summary>
    public enum OrderStatus : byte
    {
        UnDefined = 0,
        Created = 1,
        CheckStoreStatus = 2,
        GoingToPay = 3,
        PaymentFailed = 4,
        PaymentSuccess = 5,
        GoingToSendOrderToStore = 6,
        SendOrderToStoreFailed = 7,
        SendOrderToStoreSuccess = 8,
        GoingToPrint = 9,
        GoingToSendPrintToPrintService = 10,
        SendPrintToPrintServiceFailed = 11,
        SendPrintToPrintServiceSuccess = 12
    }
}
