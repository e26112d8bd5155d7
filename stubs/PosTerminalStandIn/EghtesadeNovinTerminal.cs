// Stand-in for an EghtesadeNovin card terminal on TCP (default port 9053). Request and reply are
// "@@PNA@@" followed by fields, each with a two-digit length prefix. The request's third field is the
// amount; the reply carries terminal id, STAN, RRN, batch, response type, response code, card number
// and time. Response code 99 is the customer's cancel, 00 approval, 30 a malformed request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

namespace PosTerminalStandIn
{
    public class EghtesadeNovinTerminal : TcpTerminal
    {
        public const int DefaultPort = 9053;
        private const string Prefix = "@@PNA@@";
        private const int RequestFieldCount = 10;
        private const string InvalidRequestCode = "30";
        private int _stan;

        public EghtesadeNovinTerminal(IPAddress address, int port = DefaultPort)
            : base(address, port)
        {
        }

        public string TerminalId { get; set; } = "00000001";

        protected override string ApprovedCode => "00";

        protected override string CancelledCode => "99";

        protected override string Reply(string request)
        {
            if (request.Length < Prefix.Length)
            {
                return Prefix.StartsWith(request, StringComparison.Ordinal) ? null : Build(InvalidRequestCode, null, "");
            }

            if (!request.StartsWith(Prefix, StringComparison.Ordinal))
            {
                return Build(InvalidRequestCode, null, "");
            }

            var fields = new List<string>();
            var i = Prefix.Length;
            while (fields.Count < RequestFieldCount)
            {
                if (i + 2 > request.Length)
                {
                    return null;
                }

                var lengthText = request.Substring(i, 2);
                if (!lengthText.All(char.IsDigit))
                {
                    return Build(InvalidRequestCode, null, "");
                }

                var length = int.Parse(lengthText);
                if (i + 2 + length > request.Length)
                {
                    return null;
                }

                fields.Add(request.Substring(i + 2, length));
                i += 2 + length;
            }

            long amount;
            if (!long.TryParse(fields[2], out amount) || amount <= 0)
            {
                return Build(InvalidRequestCode, null, fields[0]);
            }

            var answer = TakeAnswer();
            return Build(answer.Code, answer.TransactionNumber, fields[0]);
        }

        private string Build(string code, string rrn, string responseType)
        {
            var approved = code == ApprovedCode;
            var stan = Interlocked.Increment(ref _stan).ToString("000000");
            return Prefix + string.Concat(new[]
            {
                TerminalId,
                stan,
                rrn ?? "",
                "001",
                responseType,
                code,
                approved ? "************0000" : "",
                DateTime.Now.ToString("yyyyMMddHHmmss")
            }.Select(Field));
        }

        private static string Field(string value)
        {
            if (value.Length > 99)
            {
                throw new ArgumentException("A field holds at most 99 characters.");
            }

            return value.Length.ToString("00") + value;
        }
    }
}
