// Stand-in for the SSP1126.PcPos card-terminal library (not served here): only the members this project calls.
// The terminal is a device: it answers "cancelled by the customer" (code "99") unless a test has set
// the next answer through StandIn.
using System;
using System.Linq;
using SSP1126.PcPos.Infrastructure;

namespace SSP1126.PcPos.Infrastructure
{
    public enum ResponseLanguage
    {
        Persian = 0,
        English = 1
    }

    public enum AsyncType
    {
        Sync = 0,
        Async = 1
    }

    public enum TransactionType
    {
        Purchase = 0,
        QRCode = 1
    }

    public class PosResult
    {
        public string ResponseCode { get; set; }

        public string ResponseDescription { get; set; }

        public string TraceNumber { get; set; }
    }
}

namespace SSP1126.PcPos.BaseClasses
{
    public class PcPosFactory
    {
        private string _address;
        private ResponseLanguage _language;
        private int _timeout;
        private AsyncType _asyncType;

        public void SetLan(string address)
        {
            _address = address;
        }

        public void Initialization(ResponseLanguage language, int timeout, AsyncType asyncType)
        {
            _language = language;
            _timeout = timeout;
            _asyncType = asyncType;
        }

        /// <summary>
        /// This terminal only does card purchases.
        /// </summary>
        public TransactionType GetTransactionType()
        {
            return TransactionType.Purchase;
        }

        /// <summary>
        /// Starts a purchase of amount. sharedAmounts, when given, is the comma-separated split of
        /// amount over accounts and must add up to it.
        /// </summary>
        public PosResult PcStarterPurchase(string amount, string sharedAmounts, string receiptXml, string payerId,
            string[] extraKeys, string[] extraValues, string billId, int accountIndex, object state, int serviceCode)
        {
            long total;
            if (!long.TryParse(amount, out total) || total <= 0)
            {
                throw new ArgumentException("Invalid amount: " + amount);
            }

            if (!string.IsNullOrEmpty(sharedAmounts) && sharedAmounts.Split(',').Sum(s => long.Parse(s)) != total)
            {
                throw new ArgumentException("The shared amounts do not add up to the amount.");
            }

            StandIn.LastSharedAmounts = sharedAmounts;

            string code;
            string transactionNumber;
            StandIn.Take(out code, out transactionNumber);

            return new PosResult
            {
                ResponseCode = code,
                TraceNumber = transactionNumber,
                ResponseDescription = Describe(code)
            };
        }

        private string Describe(string code)
        {
            var english = _language == ResponseLanguage.English;
            if (code == StandIn.ApprovedCode)
            {
                return english ? "Approved" : "تراکنش موفق";
            }

            if (code == StandIn.CancelledCode)
            {
                return english ? "Cancelled by customer" : "لغو توسط مشتری";
            }

            return (english ? "Declined, code " : "تراکنش ناموفق، کد ") + code;
        }
    }
}

namespace SSP1126.PcPos
{
    /// <summary>
    /// Test hook: sets the answer of the next purchase only (one-shot). Without it the customer cancels.
    /// </summary>
    public static class StandIn
    {
        public const string ApprovedCode = "00";
        public const string CancelledCode = "99";

        private static readonly object Gate = new object();
        private static string _code;
        private static string _transactionNumber;

        /// <summary>
        /// The per-account split of the last purchase started (comma-separated), as the terminal shows it.
        /// </summary>
        public static string LastSharedAmounts { get; internal set; }

        public static void NextApprove(string transactionNumber)
        {
            Set(ApprovedCode, transactionNumber);
        }

        public static void NextCode(string code)
        {
            Set(code, null);
        }

        private static void Set(string code, string transactionNumber)
        {
            lock (Gate)
            {
                _code = code;
                _transactionNumber = transactionNumber;
            }
        }

        internal static void Take(out string code, out string transactionNumber)
        {
            lock (Gate)
            {
                code = _code ?? CancelledCode;
                transactionNumber = _transactionNumber;
                _code = null;
                _transactionNumber = null;
            }
        }
    }
}
