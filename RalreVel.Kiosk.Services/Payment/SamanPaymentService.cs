/*
 * Runs a card sale through the SSP1126 PcPos library's PcPosFactory terminal over LAN. DoPayment
 * first sets up the terminal for a purchase. It then starts a purchase for a single amount or for
 * several account amounts, and turns the terminal's response code into a PaymentResult. The
 * result, order id and mode live in instance fields, so calls on one instance share them. Failures
 * before the purchase starts return results built with order id 0.
 */
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;
using SSP1126.PcPos.BaseClasses;
using SSP1126.PcPos.Infrastructure;
using System.Collections.Generic;
using System.Linq;

namespace RalreVel.Kiosk.Services.Payment
{
    public class SamanPaymentService : IPaymentService
    {
        private PaymentResult result;
        private string _terminalAddress;
        private int _orderId;
        private bool terminateProcess;
        private ResponseLanguage _responseLanguage;
        private AsyncType _asyncType;
        private TransactionType _transactionType;
        private string QRCode;
        private PcPosFactory _terminal;
        const string SuccessfulResponse = "00";
        /// <summary>
        /// Status values passed to the PaymentResult constructor: 1 for a successful transaction
        /// and 2 for a failed one.
        /// </summary>
        const int FailedTransaction = 2;
        const int SuccessfulTransaction = 1;
        const int EmptyOrderId = 0;
        const int TimeOut = 30;
        /// <summary>
        /// Creates the PcPosFactory on first use and keeps it, so all payments on this instance use
        /// the same terminal object.
        /// </summary>
        private SSP1126.PcPos.BaseClasses.PcPosFactory terminal
        {
            get
            {
                if (_terminal == null)
                {
                    _terminal = new SSP1126.PcPos.BaseClasses.PcPosFactory();
                }

                return _terminal;
            }
        }


        public SamanPaymentService(
            string terminalAddress)
        {
            _terminalAddress = terminalAddress;
            // Async is the only mode assigned, and it is passed to the terminal's initialization
            // and checked at the end of DoPayment.
            _asyncType = AsyncType.Async;
        }

        /// <summary>
        /// A null or empty address returns false without touching the terminal. Otherwise the
        /// address is set as the LAN target.
        /// </summary>
        private bool TransactionMediaInitialization(string posIp)
        {
            if (!string.IsNullOrEmpty(posIp))
            {
                this.terminal.SetLan(posIp);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Marks the transaction as a purchase and initializes the terminal with the response
        /// language, the TimeOut constant of 30 and the async mode. It returns false only when the
        /// address is missing.
        /// </summary>
        private bool PurchaseInitialization(string posIp)
        {
            this._transactionType = TransactionType.Purchase;

            if (!TransactionMediaInitialization(posIp))
            {
                return false;
            }

            terminal.Initialization(this._responseLanguage, TimeOut, this._asyncType);

            return true;
        }

        public PaymentResult DoPayment(
            int orderId,
            int price,
            PaymentAccountType paymentAccountType = PaymentAccountType.DefaultAccount,
            List<int> priceList = null)
        {
            this._orderId = orderId;
            var purchaseInitialization = PurchaseInitialization(_terminalAddress);
            if (!purchaseInitialization )
            {
                // A missing address fails before any purchase, reported as FailedToConnectToServer
                // with order id 0.
                return new PaymentResult(EmptyOrderId, FailedTransaction, "تراکنش در زمان مورد نظر برقرار نشد-خطا در اتصال به دستگاه", "", PaymentFailureReason.FailedToConnectToServer);
            }
            terminateProcess = false;
            // A terminal that returns no result fails this payment, not with the last one's result.
            result = new PaymentResult(_orderId, FailedTransaction, "خطایی در هنگام تراکنش اتفاق افتاده است.", "", PaymentFailureReason.Unknown);
            var posResult = new PosResult();


            var receiptXml = @"<?xml version='1.0' encoding='utf - 16'?><List><print><item>123</item><value>a</value><alignment>0</alignment><receipttype>0</receipttype></print><print><item>456</item><value>c</value><alignment>1</alignment><receipttype>1</receipttype></print></List>";
            // The terminal's current transaction type replaces the Purchase value set during
            // initialization. A QR code type is refused before any purchase starts.
            this._transactionType = this.terminal.GetTransactionType();
            if (this._transactionType != TransactionType.QRCode)
            {
                // For the default account the full price is charged with an empty account list.
                // Otherwise the amount is the sum of priceList, and its entries are joined with
                // commas. For [10000, 5000] that sends "15000" and "10000,5000", and price is not
                // used.
                if (paymentAccountType == PaymentAccountType.DefaultAccount)
                {
                    posResult = terminal.PcStarterPurchase(price.ToString(), string.Empty, receiptXml, "", null, null, "", -1, null, -1);
                }
                else
                {
                    var accounts = string.Join(",", priceList.ToArray());
                    posResult = terminal.PcStarterPurchase(priceList.Sum().ToString(), accounts, receiptXml, "", null, null, "", -1, null, -1);
                }
            }
            else
            {
                return new PaymentResult(EmptyOrderId, FailedTransaction, "تراکنش مورد نظر QrCode است", "", PaymentFailureReason.FailedToConnectToServer);
            }


            // A "00" response code succeeds with the trace number. Any other code fails as Unknown
            // with the terminal's description. A null posResult leaves the preset failure in
            // place.
            if (this._asyncType == AsyncType.Async)
            {
                if (posResult != null)
                {
                    if (!string.IsNullOrEmpty(posResult.ResponseCode) && posResult.ResponseCode == SuccessfulResponse)
                    {
                        result = new PaymentResult(_orderId, SuccessfulTransaction, posResult.ResponseDescription, posResult.TraceNumber);
                    }
                    else
                    {
                        result = new PaymentResult(_orderId, FailedTransaction, posResult.ResponseDescription, "", PaymentFailureReason.Unknown);
                    }
                }
            }

            return result;
        }
    }
}
