/*
 * Runs a card sale on a terminal through the Intek PcPosLibrary PCPOS component, reached over a
 * serial port or TCP. DoPayment sends the transaction and then loops until the component's
 * GetResponse event runs ResponseReady or 25 seconds pass. The two methods share the result and
 * terminateProcess fields, so one instance can serve only one payment at a time. PersianMessage
 * turns the reply's response code into the Persian message.
 */
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalreVel.Kiosk.Services.Payment
{
    public class ParsianPaymentService : IPaymentService
    {
        private readonly string terminalAddress;
        private bool terminateProcess;
        private PaymentResult result;
        private Intek.PcPosLibrary.PCPOS pcpos;

        /// <summary>
        /// One PCPOS component is created here and reused by every payment on this instance.
        /// </summary>
        public ParsianPaymentService(string terminalAddress)
        {
            this.terminalAddress = terminalAddress;
            pcpos = new Intek.PcPosLibrary.PCPOS();
        }

        public PaymentResult DoPayment(
            int orderId,
            int price,
            PaymentAccountType accountType = PaymentAccountType.DefaultAccount,
            List<int> priceList = null)
        {
            try
            {
                // The result starts as a failure with a timeout message. A payment that gets no
                // reply within the wait returns it unchanged.
                result = new PaymentResult
                {
                    OrderId = orderId,
                    Price = price,
                    Result = PaymentResultType.Failed,
                    Message = "تراکنش در زمان مورد نظر برقرار نشد"
                };

                // Any address containing "COM" selects the serial connection and is used whole as
                // the port name. Otherwise the text before the first ';' is the IP address, and
                // the port is set to 1362.
                var isComPort = terminalAddress.Contains("COM");
                terminateProcess = false;

                pcpos.Amount = price.ToString();

                if (isComPort)
                {
                    pcpos.ConnectionType = Intek.PcPosLibrary.PCPOS.cnType.Serial;
                    pcpos.ComPort = terminalAddress;
                }
                else
                {
                    var ipWithPort = terminalAddress.Split(';');
                    pcpos.ConnectionType = Intek.PcPosLibrary.PCPOS.cnType.TCP;
                    pcpos.Ip = ipWithPort[0];
                    pcpos.Port = 1362;
                }

                // The handler is attached before sending so the reply cannot be missed. It is
                // detached after the wait, or a failure, so reusing the instance does not stack
                // handlers.
                pcpos.GetResponse += ResponseReady;

                pcpos.send_transaction();

                var start = DateTime.Now;

                // Loops on terminateProcess, which ResponseReady sets. After 25 seconds the loop
                // ends, and the preset timeout result is returned.
                while(!terminateProcess)
                {
                    if((DateTime.Now - start).TotalSeconds > 25)
                        break;
                }
            }
            catch (Exception exc)
            {
                result.Result = PaymentResultType.Failed;
                result.FailureReason = PaymentFailureReason.OtherReason;
                result.Message = "تراکنش ناموفق";
            }
            finally
            {
                pcpos.GetResponse -= ResponseReady;
            }

            return result;
        }

        /// <summary>
        /// Runs when the component raises GetResponse. The parsed reply is split on CR and LF, and
        /// its first line is the response code: it picks the message, and only "00" counts as
        /// success. A line starting with "RN =" gives the transaction number with that prefix
        /// removed. Setting terminateProcess last ends the wait in DoPayment only after the result
        /// is filled in.
        /// </summary>
        void ResponseReady(string rawResponse)
        {
            var split = pcpos.Response.GetParsedResp(rawResponse).Split('\r', '\n');


            result.Message = PersianMessage(split?.Count() > 0 ? split.First() : "");
            result.TransactionNumber = split.FirstOrDefault(s => s.StartsWith("RN ="))?.Replace("RN =", "");

            if (split != null && split.Count() > 0 && split.First() == "00")
                result.Result = PaymentResultType.Succeed;
            else
                result.Result = PaymentResultType.Failed;

            terminateProcess = true;
        }

        /// <summary>
        /// A listed code gets its Persian message. A null or unlisted code gets the generic
        /// unknown-error text.
        /// </summary>
        private string PersianMessage(string code)
        {
            if (code != null)
                switch (code)
                {
                    case "00":
                        return "تراکنش با موفقیت انجام شد";
                    case "12":
                        return "تراکنش نامعتبر است";
                    case "50":
                        return "عدم برقراری ارتباط با مرکز";
                    case "51":
                        return "موجودی کافی نمی باشد";
                    case "54":
                        return "تاریخ انقضای کارت سپری شده است";
                    case "55":
                        return "رمز کارت اشتباه است";
                    case "56":
                        return "کارت نامعتبر است";
                    case "58":
                        return "پایانه غیر مجاز است";
                    case "61":
                        return "مبلغ تراکنش بیش از حد مجاز می باشد";
                    case "65":
                        return "تعداد دفعات ورود رمز غلط بیش از حد مجاز است";
                    case "99":
                        return "لغو درخواست";
                }

            return "خطای ناشناس";
        }
    }
}
