/*
 * Runs as one step in a DelegatingHandler chain: the request line is logged at debug level before
 * the inner handler runs, and the response line after it returns, repeating the method and URI so
 * the two lines can be paired.
 */
using RENRILIO.Reporting;

using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace RENRILIO.Rest
{
    /// <summary>
    /// Writes every request and the status of its response to the log.
    /// </summary>
    public class HttpLoggingHandler : DelegatingHandler
    {
        public HttpLoggingHandler(HttpMessageHandler innerHandler)
            : base(innerHandler)
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            RenrilioLogger.Debug<HttpLoggingHandler>($"Request: {request.Method} {request.RequestUri}");

            // If the inner handler throws or the request is cancelled, the exception propagates
            // and no response line is logged. ConfigureAwait(false) keeps the continuation off the
            // caller's context.
            var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

            RenrilioLogger.Debug<HttpLoggingHandler>($"Response: {(int)response.StatusCode} {response.ReasonPhrase} for {request.Method} {request.RequestUri}");

            return response;
        }
    }
}
