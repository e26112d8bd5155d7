/*
 * Runs a card sale through one blocking call into the PCPOSdll_lan library and maps the
 * two-character response code it returns to a PaymentResult. The terminal address and the price
 * are what the call receives. Only a successful reply copies the transaction number, terminal id
 * and card number. Every failure sets a PaymentFailureReason and a Persian message.
 */
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;
using System;
using System.Collections.Generic;

namespace RalreVel.Kiosk.Services.Payment
{
    public class SaderatPaymentService : IPaymentService
    {
        private readonly string _terminalAddress;

        public SaderatPaymentService(
            string terminalAddress)
        {
            _terminalAddress = terminalAddress;
        }

        public PaymentResult DoPayment(
            int orderId,
            int price,
            PaymentAccountType paymentAccountType = PaymentAccountType.DefaultAccount,
            List<int> priceList = null)
        {
            // OrderId and Price are set first, so the success path, the failure cases and the
            // catch all report them.
            var payResult = new PaymentResult
            {
                OrderId = orderId,
                Price = price
            };

            try
            {
                // The library's return value is cast to its response type. A failed cast, like any
                // exception from the call, goes to the catch below.
                var objResponse = (PCPOSdll_lan.response)PCPOSdll_lan.Class1.pay(_terminalAddress, price);

                // RS holds the response code. For example, "51" yields InsufficientInventory. Any
                // code not listed, including null, falls to default with OtherReason.
                switch (objResponse.RS)
                {
                    // Only this case copies TR, TM and PN into TransactionNumber, TerminalId and
                    // CustomerCardNo. Failures leave them unset.
                    case "00":
                        payResult.Result = PaymentResultType.Succeed;
                        payResult.Message = "تراکنش با موفقیت انجام شد.";
                        payResult.TransactionNumber = objResponse.TR;
                        payResult.TerminalId = objResponse.TM;
                        payResult.CustomerCardNo = objResponse.PN;
                        break;
                    // Code 12 has no specific failure reason and reports Unknown.
                    case "12":
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.Unknown;
                        payResult.Message = "تراکنش نامعتبر";
                        break;
                    case "50":
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.FailedToConnectToServer;
                        payResult.Message = "عدم برقراری ارتباط با مرکز";
                        break;
                    case "51":
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.InsufficientInventory;
                        payResult.Message = "موجودی کافی نمی باشد.";
                        break;
                    case "54":
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.CardExpired;
                        payResult.Message = "تاریخ انقضای کارت سپری شده است.";
                        break;
                    case "55":
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.WrongPassword;
                        payResult.Message = "رمز کارت اشتباه است.";
                        break;
                    case "56":
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.InvalidCard;
                        payResult.Message = "کارت نامعتبر است.";
                        break;
                    case "58":
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.InvalidTerminal;
                        payResult.Message = "پایانه غیرمجاز است.";
                        break;
                    case "61":
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.ExceedFromMaximumTransactionAmount;
                        payResult.Message = "مبلغ تراکنش بیش از حد مجاز است.";
                        break;
                    case "65":
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.ExceedFromMaximumPasswordLimit;
                        payResult.Message = "تعداد دفعات ورود رمز بیش از حدمجاز است.";
                        break;
                    case "99":
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.ClientAbortedTransaction;
                        payResult.Message = "تراکنش توسط مشتری لغو گردید.";
                        break;
                    default:
                        payResult.Result = PaymentResultType.Failed;
                        payResult.FailureReason = PaymentFailureReason.OtherReason;
                        payResult.Message = "تراکنش ناموفق";
                        break;
                }

            }
            catch (Exception exc)
            {
                payResult.Result = PaymentResultType.Failed;
                payResult.FailureReason = PaymentFailureReason.OtherReason;
                payResult.Message = "تراکنش ناموفق";
            }

            return payResult;
        }
    }
}
