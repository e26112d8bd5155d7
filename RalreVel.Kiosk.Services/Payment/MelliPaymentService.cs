/*
 * Runs a card sale through the PcPosDll library's PcPosBusiness client over TCP/IP and turns the
 * sale result into a PaymentResult. DoPayment configures a new client for each call, runs the
 * synchronous sale and passes the result to PcPosSaleResult. Any exception from setup or the sale
 * becomes a generic failure with reason OtherReason.
 */
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;
using PcPosDll;
using System;
using System.Collections.Generic;

namespace RalreVel.Kiosk.Services.Payment
{
    public class MelliPaymentService : IPaymentService
    {
        private readonly string _terminalAddress;
        private readonly int _port;

        /// <summary>
        /// The port defaults to 8888.
        /// </summary>
        public MelliPaymentService(
            string terminalAddress,
            int port = 8888)
        {
            _terminalAddress = terminalAddress;
            _port = port;
        }

        public PaymentResult DoPayment(
            int orderId,
            int price,
            PaymentAccountType paymentAccountType = PaymentAccountType.DefaultAccount,
            List<int> priceList = null)
        {
            // OrderId and Price are set before the try, so both the success path and the catch
            // report them.
            var paymentResult = new PaymentResult
            {
                OrderId = orderId,
                Price = price
            };

            try
            {
                // A new client is created and disposed for each payment, so no client state
                // carries over between calls. The amount is the decimal text of the price. The
                // retry and response timeout settings are passed as three-entry arrays.
                using (var paymentProcess = new PcPosBusiness
                {
                    PcPosIp = _terminalAddress,
                    PcPosPort = _port,
                    PcPosMode = PcPosConnectionType.TcpIp,
                    Pc2PosAmount = price.ToString(),
                    PcPosRetryTimeOut = new[] { 5000, 5000, 5000 },
                    PcPosResponseTimeout = new[] { 60000, 5000, 5000 }
                })
                {
                    var pcposSaleRes = paymentProcess.SyncSaleTransaction();

                    PcPosSaleResult(pcposSaleRes, paymentResult);
                }
            }
            catch (Exception exc)
            {
                paymentResult.Result = PaymentResultType.Failed;
                paymentResult.FailureReason = PaymentFailureReason.OtherReason;
                paymentResult.Message = "تراکنش ناموفق";
            }

            return paymentResult;
        }

        /// <summary>
        /// Only ResponseCode "00" is success, and it copies Rrn as the transaction number. "3" is
        /// treated as a cancellation on the device. Any other code fails as Unknown with the
        /// library's OptionalField as the message. A null result fails with a fixed message.
        /// </summary>
        private void PcPosSaleResult(PosResult saleResult,PaymentResult result)
        {
            if (saleResult!=null)
            {
                if (saleResult.ResponseCode == "00")
                {
                    result.Result = PaymentResultType.Succeed;
                    result.TransactionNumber = saleResult.Rrn;
                    result.Message = "تراکنش با موفقیت انجام شد";
                }
                else if (saleResult.ResponseCode == "3")
                {
                    result.Result = PaymentResultType.Failed;
                    result.Message = "لغو تراکنش توسط  کاربر پوز ";
                    result.FailureReason = PaymentFailureReason.ClientAbortedTransaction;
                }
                else
                {
                    result.Result = PaymentResultType.Failed;
                    result.Message = saleResult.OptionalField;
                    result.FailureReason = PaymentFailureReason.Unknown;
                }
            }
            else
            {
                result.Result = PaymentResultType.Failed;
                result.Message = "تراکنش ناموفق";
                result.FailureReason = PaymentFailureReason.Unknown;
            }
        }

    }
}
