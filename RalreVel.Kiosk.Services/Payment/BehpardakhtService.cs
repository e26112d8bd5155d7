/*
 * Runs a card payment on a networked POS terminal over a raw TCP connection and turns the
 * terminal's reply into a PaymentResult. DoPayment connects to port 1024 at the configured
 * address, sends a small JSON request with the amount, reads until the reply's closing brace, and
 * hands the decoded key/value pairs to ParseJson. ParseJson treats return code 100 as success and
 * otherwise asks ParseMessage for a message chosen by return code and, for 109, by reason code.
 * Failures, including thrown exceptions, come back as a Failed result carrying the order id and
 * price instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;
using Newtonsoft.Json;

namespace RalreVel.Kiosk.Services.Payment
{
    public class BehpardakhtService : IPaymentService
    {
        /// <summary>
        /// Host name or IP of the terminal, used with the fixed port 1024 on every call.
        /// </summary>
        private readonly string terminalAddress;

        public BehpardakhtService(string terminalAddress)
        {
            this.terminalAddress = terminalAddress;
        }

        /// <summary>
        /// Opens a new connection per call and blocks until the terminal answers, the read times
        /// out or the connection closes. Only price goes into the request; orderId and price also
        /// label the returned result.
        /// </summary>
        public PaymentResult DoPayment(int orderId, int price, PaymentAccountType accountType = PaymentAccountType.DefaultAccount,
            List<int> priceList = null)
        {
            TcpClient tcpClient = null;
            try
            {
                ServicePointManager.Expect100Continue = false;
                var receiveBytes = new byte[10025];
                // The constructor resolves the address and connects synchronously; a refused or
                // unreachable connection throws and is handled by the catch below.
                tcpClient = new TcpClient(terminalAddress, 1024);

                if (!tcpClient.Connected)
                    return new PaymentResult()
                    {
                        OrderId = orderId,
                        Price = price,
                        Result = PaymentResultType.Failed,
                        Message = "به پرداخت - خطا در هنگام برقراری ارتباط با پورت 1024"
                    };

                var networkStream = tcpClient.GetStream();

                // Builds the request by concatenation: a price of 5000 gives {"ServiceCode"
                // :"1","Amount":"5000"}, which is plain ASCII since the amount is digits.
                var data = "{\"ServiceCode\" :\"1";

                data += "\",\"Amount\":\"" + price;

                data += "\"}";

                var bytesData = Encoding.ASCII.GetBytes(data);
                networkStream.Write(bytesData, 0, bytesData.Length);
                // Set after the write, so only the wait for the reply is limited: 180000 ms is
                // three minutes per Read, and a timeout throws an IOException that the catch turns
                // into a Failed result.
                networkStream.ReadTimeout = 180000;
                // Reads until the reply's closing brace, which may come in more than one segment.
                // The rest of the buffer stays zero bytes after the JSON text.
                var read = 0;
                while (Array.IndexOf(receiveBytes, (byte)'}', 0, read) < 0)
                {
                    var count = networkStream.Read(receiveBytes, read, receiveBytes.Length - read);
                    // A zero count ends the loop, and whatever has arrived is parsed; any
                    // exception from parsing incomplete text is handled by the catch.
                    if (count == 0) break;
                    read += count;
                }
                // If the reply lacks a key that ParseJson reads, the indexer there throws
                // KeyNotFoundException, which also lands in the catch.
                var replyValues = JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(receiveBytes));
                var result = ParseJson(replyValues, orderId, price);
                tcpClient.Close();
                return result;
            }
            catch (System.Exception ex)
            {
                // Closing has its own try so that an error while closing still yields a Failed
                // result, carrying that second exception's message instead of the first.
                try
                {
                    if (tcpClient != null)
                    {
                        tcpClient.Close();
                    }
                    return new PaymentResult()
                    {
                        OrderId = orderId,
                        Price = price,
                        Result = PaymentResultType.Failed,
                        Message = "به پرداخت - " + ex.Message
                    };
                }
                catch (System.Exception ex2)
                {
                    return new PaymentResult()
                    {
                        OrderId = orderId,
                        Price = price,
                        Result = PaymentResultType.Failed,
                        Message = "به پرداخت - " + ex2.Message
                    };
                }
            }
        }

        /// <summary>
        /// ReturnCode 100 gives success with an empty message, any other non-empty code gives a
        /// failure described by ParseMessage, and a null or empty code falls through to the generic
        /// failure at the end.
        /// </summary>
        private PaymentResult ParseJson(Dictionary<string,string> values, int orderId, int price)
        {
            var returnCode = values["ReturnCode"];
            var serial = values["SerialTransaction"];
            var reasonCode = values["ReasonCode"];


            if (!string.IsNullOrEmpty(returnCode) || !string.IsNullOrWhiteSpace(returnCode))
            {
                if (returnCode == "100")
                {
                    return new PaymentResult()
                    {
                        OrderId = orderId,
                        Price = price,
                        Result = PaymentResultType.Succeed,
                        Message = ""
                    };


                }
                else
                {
                    var message = ParseMessage(returnCode, reasonCode);

                    return new PaymentResult()
                    {
                        OrderId = orderId,
                        Price = price,
                        Result = PaymentResultType.Failed,
                        Message = "به پرداخت - " + message
                    };
                }
            }


            return new PaymentResult()
            {
                OrderId = orderId,
                Price = price,
                Result = PaymentResultType.Failed,
                Message = "به پرداخت - خطایی در هنگام انجام تراکنش اتفاق افتاد"
            };
        }

        /// <summary>
        /// Looks the return code up in a fixed message table: 106 and 107 share one message, 109 is
        /// refined by reasonCode, and an unlisted code gets the generic text after the switch.
        /// </summary>
        private string ParseMessage(string code, string reasonCode)
        {
            switch (code)
            {
                case "100":
                    return "فرآیند ارسال و دریافت اطلاعات با موفقیت انجام شد";
                case "101":
                    return "سایز پیام دریافتی از پوز نامعتبر است";
                case "102":
                    return "پیام دریافتی از پی سی نامعتبر است";
                case "103":
                    return "نوع تراکنش دریافتی از پوز در پاسخ نامعتبر است";
                case "104":
                    return "مبلغ وارد شده یا مبلغ دریافتی از پوز در پاسخ نامعتبر است";
                case "105":
                    return "شناسه پرداخت وارد شده نامعتبر است";
                case "106":
                case "107":
                    return "timeout خطای";
                case "108":
                    return "پاسخی از سرور دریافت نشد";
                case "109":
                    // Only reason codes 51, 55 and 79 have their own message; any other reason
                    // under 109 gets the generic one.
                    if (reasonCode == "51")
                        return "موجودی حساب کافي نیست";
                    if (reasonCode == "55")
                        return "رمز نادرست است";
                    if (reasonCode == "79")
                        return "کارت غیر فعال است";
                    return "خطایی در هنگام انجام تراکنش اتفاق افتاد";

                case "110":
                    return "خطای پرینتر";
                case "111":
                    return "خطای ارتباط";
                case "112":
                    return "خطا در ارسال تسویه ریورسال یا ایجاد تراکنش";
                case "113":
                    return "نام پورت سریال وارد شده نامعتبر است";
                case "114":
                    return "لغو عملیات توسط کاربر";
                case "124":
                    return "کارت روی پوز کشیده نشده است";
            }
            return "خطایی در هنگام انجام تراکنش اتفاق افتاده است";
        }
    }
}
