// Stand-in for the Intek.PcPosLibrary card-terminal library (not served here): only the members this project calls.
// The terminal is a device: it answers "cancelled by the customer" (code "99") unless a test has set
// the next answer through StandIn. The reply is raised through GetResponse before send_transaction returns.
using System;
using System.Collections.Generic;

namespace Intek.PcPosLibrary
{
    public class PCPOS
    {
        public enum cnType
        {
            Serial = 0,
            TCP = 1
        }

        public string Amount { get; set; }

        public cnType ConnectionType { get; set; }

        public string ComPort { get; set; }

        public string Ip { get; set; }

        public int Port { get; set; }

        public PosResponse Response { get; } = new PosResponse();

        /// <summary>
        /// Raised with the terminal's raw reply.
        /// </summary>
        public event Action<string> GetResponse;

        public void send_transaction()
        {
            long amount;
            if (!long.TryParse(Amount, out amount) || amount <= 0)
            {
                throw new ArgumentException("Invalid amount: " + Amount);
            }

            if (ConnectionType == cnType.TCP ? string.IsNullOrEmpty(Ip) : string.IsNullOrEmpty(ComPort))
            {
                throw new InvalidOperationException("No terminal address set.");
            }

            string code;
            string transactionNumber;
            StandIn.Take(out code, out transactionNumber);

            // Raw reply: "key=value" pairs joined by ';'.
            var raw = "RS=" + code + ";AM=" + amount;
            if (transactionNumber != null)
            {
                raw += ";RN=" + transactionNumber;
            }

            GetResponse?.Invoke(raw);
        }
    }

    public class PosResponse
    {
        /// <summary>
        /// Turns a raw reply into lines: the response code first, then "RN =" and "AM =" lines
        /// for the fields present.
        /// </summary>
        public string GetParsedResp(string rawResponse)
        {
            var fields = new Dictionary<string, string>();
            foreach (var pair in (rawResponse ?? "").Split(';'))
            {
                var at = pair.IndexOf('=');
                if (at > 0)
                {
                    fields[pair.Substring(0, at)] = pair.Substring(at + 1);
                }
            }

            string value;
            var lines = new List<string> { fields.TryGetValue("RS", out value) ? value : "" };
            foreach (var key in new[] { "RN", "AM" })
            {
                if (fields.TryGetValue(key, out value))
                {
                    lines.Add(key + " =" + value);
                }
            }

            return string.Join("\r\n", lines);
        }
    }

    /// <summary>
    /// Test hook: sets the answer of the next transaction only (one-shot). Without it the customer cancels.
    /// </summary>
    public static class StandIn
    {
        public const string ApprovedCode = "00";
        public const string CancelledCode = "99";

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
