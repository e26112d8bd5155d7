// Stand-in for the PCPOSdll_lan card-terminal library (not served here): only the members this project calls.
// The terminal is a device: it answers "cancelled by the customer" (RS "99") unless a test has set
// the next answer through StandIn.
using System;

#pragma warning disable CS8981 // lower-case type name, as the callers spell it

namespace PCPOSdll_lan
{
    public class response
    {
        /// <summary>Response code.</summary>
        public string RS { get; set; }

        /// <summary>Transaction (reference) number.</summary>
        public string TR { get; set; }

        /// <summary>Terminal id.</summary>
        public string TM { get; set; }

        /// <summary>Masked card number.</summary>
        public string PN { get; set; }
    }

    public class Class1
    {
        public const string TerminalId = "00000001";

        /// <summary>
        /// Sends a sale of amount to the terminal at address and returns its response.
        /// </summary>
        public static object pay(string address, int amount)
        {
            if (string.IsNullOrEmpty(address))
            {
                throw new ArgumentException("No terminal address given.");
            }

            if (amount <= 0)
            {
                throw new ArgumentException("Invalid amount: " + amount);
            }

            string code;
            string transactionNumber;
            StandIn.Take(out code, out transactionNumber);

            var approved = code == StandIn.ApprovedCode;
            return new response
            {
                RS = code,
                TR = transactionNumber,
                TM = TerminalId,
                PN = approved ? "************0000" : null
            };
        }
    }

    /// <summary>
    /// Test hook: sets the answer of the next sale only (one-shot). Without it the customer cancels.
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
