/*
 * Web API result that sends a file from disk with status 200 and the given content type. The file
 * is opened only when the result executes, so a missing path fails then, not at construction; the
 * opened stream belongs to the StreamContent and closes with it.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace RalreVel.Kiosk.Core.Responses
{
    /// <summary>
    /// A stored file sent with its content type.
    /// </summary>
    public class ContentFileResult : IHttpActionResult
    {
        private readonly string _filePath;
        private readonly string _contentType;

        public ContentFileResult(string filePath, string contentType)
        {
            _filePath = filePath;
            _contentType = contentType;
        }

        public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
        {
            var response = new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StreamContent(File.OpenRead(_filePath))
            };
            // MediaTypeHeaderValue throws on a value it cannot parse, for example one carrying
            // parameters such as "; charset=x".
            response.Content.Headers.ContentType = new MediaTypeHeaderValue(_contentType);
            return Task.FromResult(response);
        }
    }
}
