/*
 * Runs a card sale on a networked card terminal over a raw TCP socket using a text protocol.
 * DoPayment builds the request from the price, connects, sends it and waits for one reply of at
 * most 1024 bytes. Parse splits that reply into length-prefixed fields, and DecodeResponse turns
 * its response code into a PaymentResult with a Persian message. A failed connection and an empty
 * reply or a closed socket return early with their own failure reasons, so DecodeResponse runs
 * only when a reply arrived on a socket still connected.
 */
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace RalreVel.Kiosk.Services.Payment
{
    public class EghtesadeNovinPaymentService : IPaymentService
    {
        private readonly string _terminalAddress;
        private readonly int _port;

        /// <summary>
        /// The address goes to IPAddress.Parse, so it must be an IP address literal, not a host
        /// name. The port defaults to 9053.
        /// </summary>
        public EghtesadeNovinPaymentService(
            string terminalAddress,
            int port = 9053)
        {
            _terminalAddress = terminalAddress;
            _port = port;
        }

        private static Response Parse(string resp)
        {
            var i = 0;
            var response = new Response();

            try
            {
                if (resp.Substring(0, 7) != "@@PNA@@")
                {
                    response.Valid = false;
                    return response;
                }

                i += 7;
                // i is the read position. Each field moves it forward by 2 plus the field's
                // length.
                var length = UInt16.Parse(resp.Substring(i, 2));
                i += 2;
                response.TerminalId = resp.Substring(i, length);
                i += length;


                length = UInt16.Parse(resp.Substring(i, 2));
                i += 2;
                response.Stan = resp.Substring(i, length);
                i += length;


                length = UInt16.Parse(resp.Substring(i, 2));
                i += 2;
                response.Rrn = resp.Substring(i, length);
                i += length;

                length = UInt16.Parse(resp.Substring(i, 2));
                i += 2;
                response.BatchNumber = resp.Substring(i, length);
                i += length;

                length = UInt16.Parse(resp.Substring(i, 2));
                i += 2;
                // The two numeric fields are parsed only when their length is not zero. An empty
                // field leaves the struct default of 0.
                if (length > 0)
                    response.ResponseType = int.Parse(resp.Substring(i, length));
                i += length;

                length = UInt16.Parse(resp.Substring(i, 2));
                i += 2;
                if (length > 0)
                    response.ResponseCode = int.Parse(resp.Substring(i, length));
                i += length;

                length = UInt16.Parse(resp.Substring(i, 2));
                i += 2;
                response.CustomerCardNo = resp.Substring(i, length);
                i += length;

                length = UInt16.Parse(resp.Substring(i, 2));
                i += 2;
                response.Time = resp.Substring(i, length);
                i += length;

                response.Valid = true;
            }
            catch
            {
                response.Valid = false;
            }
            return response;
        }

        /// <summary>
        /// Walks the same eight length-prefixed fields as Parse and puts a label before each value
        /// on its own line. A wrong marker returns fixed text. Unlike Parse it has no try, so
        /// truncated input throws to the caller.
        /// </summary>
        String FormatResponse(String resp)
        {
            if (resp.Substring(0, 7) != "@@PNA@@")
                return "Wrong Data";

            var length = 0;

            var position = 7;
            var labels = new[]
            {
                "Termial ID: ", "STAN: ", "RRN: ", "Batch No: ", "Response Type:", "Response Code: ",
                "Customer Card No:", "Transaction Date_Time: " };

            var description = "";

            for (var x = 0; x < 8; x++)
            {
                length = UInt16.Parse(resp.Substring(position, 2));
                position += 2;
                description += labels[x] + resp.Substring(position, length) + "\n";
                position += length;


            }
            return description;

        }

        public PaymentResult DoPayment(
            int orderId,
            int price,
            PaymentAccountType paymentAccountType = PaymentAccountType.DefaultAccount,
            List<int> priceList = null)
        {
            // OrderId and Price are set first, so every early return still reports them.
            var payResult = new PaymentResult
            {
                OrderId = orderId,
                Price = price
            };

            // The amount is sent as a two-digit length followed by its digits. For price 15000 the
            // middle part is "05" then "15000". The text on either side is sent unchanged.
            var req = "@@PNA@@01100" + price.ToString().Length.ToString("00") + price + "00000200000000011";



            // The using block closes the socket on every return, including the early ones that
            // skip the Disconnect and Close below.
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                var ep = new IPEndPoint(IPAddress.Parse(_terminalAddress), _port);

                // Connect to the server
                try
                {
                    if (socket.Connected)
                        socket.Disconnect(false);
                    socket.Connect(ep);
                }
                catch (Exception exc)
                {
                    payResult.Result = PaymentResultType.Failed;
                    payResult.FailureReason = PaymentFailureReason.FailedToConnectToServer;
                    payResult.Message = "تراکنش ناموفق";

                    return payResult;
                }

                var postData = Encoding.ASCII.GetBytes(req);

                // Receive the response from the server
                var buffer = new byte[1024];
                var received = 0;
                // 180000 ms, which is 3 minutes, gives the customer time to finish on the device. A
                // connection error or no reply in that time counts as no reply below.
                socket.ReceiveTimeout = 180000;
                // A SocketException from Send or Receive, including the receive timeout, is
                // swallowed and leaves received at 0. The check below reports that as a timeout.
                // Other exception types are not caught here.
                try
                {
                    socket.Send(postData);
                    received = socket.Receive(buffer);
                }
                catch (SocketException)
                {
                }
                // Only the bytes actually received are decoded, at most the 1024 the buffer holds,
                // and they are decoded as UTF-8. With none received the string is empty and Parse
                // marks it invalid.
                var strBuffer = new char[received];
                Encoding.UTF8.GetDecoder().GetChars(buffer, 0, received, strBuffer, 0);

                var parsedMsg = Parse(new string(strBuffer));

                // A socket found closed after the read, or closed with no reply, is reported as a
                // timeout, before the parsed reply is used.
                if (received == 0 || !socket.Connected)
                {
                    payResult.Result = PaymentResultType.Failed;
                    payResult.FailureReason = PaymentFailureReason.Timeout;
                    payResult.Message = "تراکنش در مدت زمان معین انجام نگرفت.";

                    return payResult;
                }

                // Reached only with a reply on a socket still connected. The reply was already
                // parsed, so closing here loses nothing DecodeResponse needs.
                socket.Disconnect(false);
                socket.Close();

                DecodeResponse(parsedMsg, payResult);
            }

            return payResult;
        }

        /// <summary>
        /// Terminal id and card number are copied whatever the outcome. Only ResponseCode 0 of a
        /// valid reply is success; unlisted codes and a reply that does not parse fail as Unknown.
        /// </summary>
        private static void DecodeResponse(Response response,PaymentResult result)
        {
            result.TerminalId = response.TerminalId;
            result.CustomerCardNo = response.CustomerCardNo;

            switch (response.Valid ? response.ResponseCode : -1)
            {
                case 0:
                    result.Result = PaymentResultType.Succeed;
                    result.Message = "تراکنش با موفقیت انجام شد.";
                    break;
                case 55:
                    result.Result = PaymentResultType.Failed;
                    result.FailureReason = PaymentFailureReason.WrongPassword;
                    result.Message = "رمز عبور صحیح نمی باشد.";
                    break;
                case 99:
                    result.Result = PaymentResultType.Failed;
                    result.FailureReason = PaymentFailureReason.ClientAbortedTransaction;
                    result.Message = "تراکنش توسط مشتری لغو گردید.";
                    break;
                case 92:
                    result.Result = PaymentResultType.Failed;
                    result.FailureReason = PaymentFailureReason.OtherReason;
                    result.Message = "خطایی در هنگام تراکنش اتفاق افتاده است.";
                    break;
                case 1:
                    result.Result = PaymentResultType.Failed;
                    result.FailureReason = PaymentFailureReason.CardNotProperlyReaded;
                    result.Message = "کارت توسط مشتری به درستی کشیده نشده است.";
                    break;
                case 30:
                    result.Result = PaymentResultType.Failed;
                    result.FailureReason = PaymentFailureReason.InvalidOrBrokenData;
                    result.Message = "اطلاعات ورودی معتبر نمی باشد.";
                    break;
                default:
                    result.Result = PaymentResultType.Failed;
                    result.FailureReason = PaymentFailureReason.Unknown;
                    result.Message = "خطایی در هنگام تراکنش اتفاق افتاده است.";
                    break;
            }
        }

        /// <summary>
        /// Holds the parsed reply fields. Parse returns it by value, and Valid is true only when
        /// all eight fields were read without an exception.
        /// </summary>
        struct Response
        {
            public int ResponseType;
            public int ResponseCode;
            public bool Valid;
            public string TerminalId;
            public string Rrn;
            public string Stan;
            public string BatchNumber;
            public string CustomerCardNo;
            public string Time;

        }
    }
}
