/*
 * Carries the outcome of one payment attempt, including amount, card, terminal and POS details,
 * and renders itself as JSON through ToString.
 */
using RalreVel.Kiosk.Core.Enums;
using static RalreVel.Kiosk.Core.Enums.PaymentResultType;

namespace RalreVel.Kiosk.Core.Domain.Payment
{
    public class PaymentResult
    {
        public PaymentResultType Result { get; set; }

        public PaymentFailureReason FailureReason { get; set; }

        public string Message { get; set; }

        public string TransactionNumber { get; set; }

        public int OrderId { get; set; }

        public int Price { get; set; }

        public string CustomerCardNo { get; set; }

        public string TerminalId { get; set; }

        public PaymentPosType PaymentPosType { get; set; }

        public PaymentAccountType PaymentAccountType { get; set; }

        public int? StoreBankPosId { get; set; }

        /// <summary>
        /// JavaScriptSerializer writes every public property, including CustomerCardNo and
        /// TerminalId, and writes enums as their numbers.
        /// </summary>
        public override string ToString()
        {
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(this);
        }

        /// <summary>
        /// The int result is cast to PaymentResultType without a check: 1 gives Succeed, 2 gives
        /// Failed, and any other number is kept as an unnamed value.
        /// </summary>
        public PaymentResult(int orderId, int result, string message, string transactionNumber, PaymentFailureReason paymentFailureReason)
        {
            OrderId = orderId;
            Result = (PaymentResultType)result;
            FailureReason = paymentFailureReason;
            Message = message;
            TransactionNumber = transactionNumber;
        }
        /// <summary>
        /// FailureReason keeps its default, Unknown (0).
        /// </summary>
        public PaymentResult(int orderId, int result, string message, string transactionNumber)
        {
            OrderId = orderId;
            Result = (PaymentResultType) result;
            Message = message;
            TransactionNumber = transactionNumber;
        }

        /// <summary>
        /// Leaves every property at its default, so Result is 0, which matches no PaymentResultType
        /// name.
        /// </summary>
        public PaymentResult()
        {
        }
    }
}
