/*
 * Web API result for any status code with a UTF-8 JSON body holding only Message.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Newtonsoft.Json;

namespace RalreVel.Kiosk.Core.Responses
{
    /// <summary>
    /// A status code with a message for the kiosk, as JSON: {"Message": "..."}.
    /// </summary>
    public class StoreResponse : IHttpActionResult
    {
        private readonly HttpStatusCode _statusCode;
        private readonly string _message;

        public StoreResponse(HttpStatusCode statusCode, string message)
        {
            _statusCode = statusCode;
            _message = message;
        }

        public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
        {
            // The status code is used as given, success codes included; a null message is written
            // as "Message": null, since Json.NET keeps null members by default.
            return Task.FromResult(new HttpResponseMessage(_statusCode)
            {
                Content = new StringContent(JsonConvert.SerializeObject(new { Message = _message }), Encoding.UTF8, "application/json")
            });
        }
    }
}
