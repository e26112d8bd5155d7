// Stand-in for a Behpardakht card terminal on TCP (port 1024). The request is a JSON object with
// ServiceCode ("1" is a sale) and Amount; the reply is a JSON object with ReturnCode, ReasonCode and
// SerialTransaction. ReturnCode 114 is the customer's cancel, 100 approval, 102 an invalid request,
// 104 an invalid amount.
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;

namespace PosTerminalStandIn
{
    public class BehpardakhtTerminal : TcpTerminal
    {
        public const int DefaultPort = 1024;

        public BehpardakhtTerminal(IPAddress address, int port = DefaultPort)
            : base(address, port)
        {
        }

        protected override string ApprovedCode => "100";

        protected override string CancelledCode => "114";

        /// <summary>
        /// The next answer is code with the bank's reasonCode (as with code 109 and reason 51).
        /// </summary>
        public void NextCode(string code, string reasonCode)
        {
            SetNext(new TerminalAnswer { Code = code, ReasonCode = reasonCode });
        }

        protected override string Reply(string request)
        {
            // The request is one flat object: it is complete at its closing brace.
            if (!request.Contains("}"))
            {
                return null;
            }

            Dictionary<string, string> values;
            try
            {
                values = JsonConvert.DeserializeObject<Dictionary<string, string>>(request);
            }
            catch (JsonException)
            {
                values = null;
            }

            string serviceCode;
            string amountText;
            if (values == null || !values.TryGetValue("ServiceCode", out serviceCode) || serviceCode != "1")
            {
                return Build(new TerminalAnswer { Code = "102" });
            }

            long amount;
            if (!values.TryGetValue("Amount", out amountText) || !long.TryParse(amountText, out amount) || amount <= 0)
            {
                return Build(new TerminalAnswer { Code = "104" });
            }

            return Build(TakeAnswer());
        }

        private static string Build(TerminalAnswer answer)
        {
            return JsonConvert.SerializeObject(new Dictionary<string, string>
            {
                ["ReturnCode"] = answer.Code,
                ["ReasonCode"] = answer.ReasonCode ?? "",
                ["SerialTransaction"] = answer.TransactionNumber ?? ""
            });
        }
    }
}
