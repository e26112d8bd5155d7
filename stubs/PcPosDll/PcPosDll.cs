// Stand-in for the PcPosDll card-terminal library (not served here): only the members this project calls.
// The terminal is a device: it answers "cancelled by the customer" (code "3") unless a test has set
// the next answer through StandIn.
using System;

namespace PcPosDll
{
    public enum PcPosConnectionType
    {
        Serial = 0,
        TcpIp = 1
    }

    public class PosResult
    {
        public string ResponseCode { get; set; }

        public string Rrn { get; set; }

        public string OptionalField { get; set; }
    }

    public class PcPosBusiness : IDisposable
    {
        private bool _disposed;

        public string PcPosIp { get; set; }

        public int PcPosPort { get; set; }

        public PcPosConnectionType PcPosMode { get; set; }

        public string Pc2PosAmount { get; set; }

        public int[] PcPosRetryTimeOut { get; set; }

        public int[] PcPosResponseTimeout { get; set; }

        /// <summary>
        /// Sends the sale to the terminal and waits for its answer.
        /// </summary>
        public PosResult SyncSaleTransaction()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(PcPosBusiness));
            }

            long amount;
            if (!long.TryParse(Pc2PosAmount, out amount) || amount <= 0)
            {
                throw new ArgumentException("Invalid amount: " + Pc2PosAmount);
            }

            if (PcPosMode == PcPosConnectionType.TcpIp && string.IsNullOrEmpty(PcPosIp))
            {
                throw new InvalidOperationException("No terminal address set.");
            }

            string code;
            string transactionNumber;
            StandIn.Take(out code, out transactionNumber);

            return new PosResult
            {
                ResponseCode = code,
                Rrn = transactionNumber,
                OptionalField = code == StandIn.ApprovedCode ? "Approved"
                    : code == StandIn.CancelledCode ? "Cancelled by customer"
                    : "Declined, code " + code
            };
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }

    /// <summary>
    /// Test hook: sets the answer of the next sale only (one-shot). Without it the customer cancels.
    /// </summary>
    public static class StandIn
    {
        public const string ApprovedCode = "00";
        public const string CancelledCode = "3";

        private static readonly object Gate = new object();
        private static string _code;
        private static string _transactionNumber;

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
