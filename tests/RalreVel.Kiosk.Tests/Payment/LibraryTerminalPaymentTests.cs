using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Services.Payment;
using Xunit;

namespace RalreVel.Kiosk.Tests.Payment
{
    // Each terminal library's stand-in answers the next sale once (StandIn.NextApprove/NextCode);
    // without a call the customer cancels. A null code below leaves that default.

    public class MelliPaymentTests
    {
        [Theory]
        [InlineData("00", PaymentResultType.Succeed, PaymentFailureReason.Unknown, "4711")]
        [InlineData(null, PaymentResultType.Failed, PaymentFailureReason.ClientAbortedTransaction, null)]
        [InlineData("55", PaymentResultType.Failed, PaymentFailureReason.Unknown, null)]
        public void ReplyIsMapped(string code, PaymentResultType expected, PaymentFailureReason reason, string transactionNumber)
        {
            // "00" arms an approval carrying transaction number 4711, any other non-null code arms
            // that decline, and null arms nothing so the default cancel is answered.
            if (code == "00")
                PcPosDll.StandIn.NextApprove("4711");
            else if (code != null)
                PcPosDll.StandIn.NextCode(code);

            var result = new MelliPaymentService("127.0.0.1").DoPayment(7, 25000);

            Assert.Equal(expected, result.Result);
            Assert.Equal(reason, result.FailureReason);
            Assert.Equal(transactionNumber, result.TransactionNumber);
            // The requested price is expected back in the result whatever the outcome.
            Assert.Equal(25000, result.Price);
        }
    }

    public class SaderatPaymentTests
    {
        [Theory]
        [InlineData("00", PaymentResultType.Succeed, PaymentFailureReason.Unknown, "4711")]
        [InlineData(null, PaymentResultType.Failed, PaymentFailureReason.ClientAbortedTransaction, null)]
        [InlineData("55", PaymentResultType.Failed, PaymentFailureReason.WrongPassword, null)]
        [InlineData("51", PaymentResultType.Failed, PaymentFailureReason.InsufficientInventory, null)]
        public void ReplyIsMapped(string code, PaymentResultType expected, PaymentFailureReason reason, string transactionNumber)
        {
            if (code == "00")
                PCPOSdll_lan.StandIn.NextApprove("4711");
            else if (code != null)
                PCPOSdll_lan.StandIn.NextCode(code);

            var result = new SaderatPaymentService("127.0.0.1").DoPayment(7, 25000);

            Assert.Equal(expected, result.Result);
            Assert.Equal(reason, result.FailureReason);
            Assert.Equal(transactionNumber, result.TransactionNumber);
            // A terminal id is reported only for an approved sale, and then it is the library's
            // Class1.TerminalId.
            Assert.Equal(code == "00" ? PCPOSdll_lan.Class1.TerminalId : null, result.TerminalId);
        }
    }

    public class SamanPaymentTests
    {
        /// <summary>
        /// This service reports a failed sale with an empty transaction number rather than null,
        /// keeps the order id and fills a message in each case.
        /// </summary>
        [Theory]
        [InlineData("00", PaymentResultType.Succeed, "4711")]
        [InlineData(null, PaymentResultType.Failed, "")]
        [InlineData("55", PaymentResultType.Failed, "")]
        public void ReplyIsMapped(string code, PaymentResultType expected, string transactionNumber)
        {
            if (code == "00")
                SSP1126.PcPos.StandIn.NextApprove("4711");
            else if (code != null)
                SSP1126.PcPos.StandIn.NextCode(code);

            var result = new SamanPaymentService("127.0.0.1").DoPayment(7, 25000);

            Assert.Equal(expected, result.Result);
            Assert.Equal(transactionNumber, result.TransactionNumber);
            Assert.Equal(7, result.OrderId);
            Assert.NotEmpty(result.Message);
        }

        [Fact]
        public void NoTerminalAddressFailsToConnect()
        {
            var result = new SamanPaymentService("").DoPayment(7, 25000);

            Assert.Equal(PaymentResultType.Failed, result.Result);
            Assert.Equal(PaymentFailureReason.FailedToConnectToServer, result.FailureReason);
        }
    }

    public class ParsianPaymentTests
    {
        /// <summary>
        /// Each outcome is checked by the exact message text the service returns.
        /// </summary>
        [Theory]
        [InlineData("00", PaymentResultType.Succeed, "تراکنش با موفقیت انجام شد", "4711")]
        [InlineData(null, PaymentResultType.Failed, "لغو درخواست", null)]
        [InlineData("55", PaymentResultType.Failed, "رمز کارت اشتباه است", null)]
        public void ReplyIsMapped(string code, PaymentResultType expected, string message, string transactionNumber)
        {
            if (code == "00")
                Intek.PcPosLibrary.StandIn.NextApprove("4711");
            else if (code != null)
                Intek.PcPosLibrary.StandIn.NextCode(code);

            var result = new ParsianPaymentService("127.0.0.1").DoPayment(7, 25000);

            Assert.Equal(expected, result.Result);
            Assert.Equal(transactionNumber, result.TransactionNumber);
            Assert.Equal(message, result.Message);
        }
    }
}
