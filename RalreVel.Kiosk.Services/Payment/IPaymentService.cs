/*
 * Contract for charging an order. It does not extend IService, so it has no SaveChanges or
 * Dispose.
 */
using System.Collections.Generic;
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;

namespace RalreVel.Kiosk.Services.Payment
{
    public interface IPaymentService
    {
        /// <summary>
        /// The account type defaults to DefaultAccount and the price list to null, so a plain call
        /// passes only the order id and the price.
        /// </summary>
        PaymentResult DoPayment(int orderId, int price, PaymentAccountType accountType = PaymentAccountType.DefaultAccount, List<int> priceList = null);
    }
}
