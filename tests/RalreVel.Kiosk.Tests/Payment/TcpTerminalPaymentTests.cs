using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PosTerminalStandIn;
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Services.Payment;
using Xunit;

namespace RalreVel.Kiosk.Tests.Payment
{
    public class EghtesadeNovinPaymentTests : System.IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, read back through Port; xUnit builds a new
        /// instance for each test, so each gets its own terminal, stopped in Dispose.
        /// </summary>
        private readonly EghtesadeNovinTerminal _terminal = new EghtesadeNovinTerminal(IPAddress.Loopback, 0);

        public EghtesadeNovinPaymentTests()
        {
            _terminal.Start();
        }

        public void Dispose()
        {
            _terminal.Dispose();
        }

        private static PaymentResult Pay(int port)
        {
            return new EghtesadeNovinPaymentService("127.0.0.1", port).DoPayment(7, 25000);
        }

        [Fact]
        public void ApprovedSaleSucceedsWithTerminalAndCard()
        {
            _terminal.NextApprove("123456789012");

            var result = Pay(_terminal.Port);

            Assert.Equal(PaymentResultType.Succeed, result.Result);
            Assert.Equal(_terminal.TerminalId, result.TerminalId);
            Assert.Equal("************0000", result.CustomerCardNo);
            Assert.Equal(25000, result.Price);
        }

        [Theory]
        [InlineData(null, PaymentFailureReason.ClientAbortedTransaction)] // the customer cancels
        [InlineData("55", PaymentFailureReason.WrongPassword)]
        [InlineData("51", PaymentFailureReason.Unknown)] // a code the service does not list
        public void DeclinedSaleFailsWithItsReason(string code, PaymentFailureReason reason)
        {
            if (code != null)
                _terminal.NextCode(code);

            var result = Pay(_terminal.Port);

            Assert.Equal(PaymentResultType.Failed, result.Result);
            Assert.Equal(reason, result.FailureReason);
        }

        [Fact]
        public void RefusedConnectionFailsToConnect()
        {
            // FreePort returns a port that was free a moment ago and now has no listener, so the
            // connect is refused.
            var result = Pay(FreePort());

            Assert.Equal(PaymentResultType.Failed, result.Result);
            Assert.Equal(PaymentFailureReason.FailedToConnectToServer, result.FailureReason);
        }

        [Theory]
        [InlineData(null)] // closes without a reply
        [InlineData("@@PNA@@")] // a cut reply
        public void TerminalWithoutAWholeReplyFails(string reply)
        {
            // A bare listener acts as a terminal that reads one request of up to 1024 bytes,
            // optionally writes the given text and closes, so the service never receives a whole
            // reply.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var mute = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    client.GetStream().Read(new byte[1024], 0, 1024);
                    if (reply != null)
                        client.GetStream().Write(Encoding.ASCII.GetBytes(reply), 0, reply.Length);
                }
            });
            mute.Start();

            var result = Pay(((IPEndPoint)listener.LocalEndpoint).Port);

            // Joining first makes sure the fake terminal has finished before the listener stops
            // and the result is checked.
            mute.Join();
            listener.Stop();
            Assert.Equal(PaymentResultType.Failed, result.Result);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// The service always dials port 1024, so every test using it stays in this class (run one after another).
    /// </summary>
    public class BehpardakhtPaymentTests
    {
        /// <summary>
        /// Code "100" with an empty reason is expected to succeed with an empty message; a decline
        /// also passes a reason code, which picks the message.
        /// </summary>
        [Theory]
        [InlineData("100", "", PaymentResultType.Succeed, "")]
        [InlineData(null, null, PaymentResultType.Failed, "به پرداخت - لغو عملیات توسط کاربر")] // the customer cancels
        [InlineData("109", "55", PaymentResultType.Failed, "به پرداخت - رمز نادرست است")]
        public void ReplyIsMapped(string code, string reasonCode, PaymentResultType expected, string message)
        {
            PaymentResult result;
            using (var terminal = new BehpardakhtTerminal(IPAddress.Loopback))
            {
                terminal.Start();
                if (code != null)
                    terminal.NextCode(code, reasonCode);

                result = new BehpardakhtService("127.0.0.1").DoPayment(7, 5000);
            }

            Assert.Equal(expected, result.Result);
            Assert.Equal(message, result.Message);
            Assert.Equal(5000, result.Price);
        }

        [Fact]
        public void RefusedConnectionFails()
        {
            // No terminal is listening here, so the call fails and only the message prefix is
            // checked.
            var result = new BehpardakhtService("127.0.0.1").DoPayment(7, 5000);

            Assert.Equal(PaymentResultType.Failed, result.Result);
            Assert.StartsWith("به پرداخت - ", result.Message);
        }
    }
}
