/*
 * A contract for an HTTP client that sends requests by method and URI, with optional content,
 * headers and cancellation, and that can hold an authorization token until it is cleared.
 */
using RENRILIO.Authorization;

using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace RENRILIO.Rest
{
    public interface IRestClient
    {
        HttpRequestHeaders DefaultRequestHeaders { get; }

        /// <summary>
        /// Returns an IRestClient, so a call can be chained straight into SendAsync.
        /// </summary>
        IRestClient Authorize(AuthorizationToken authorizationToken);

        void ClearAuthorization();

        Task<HttpResponseMessage> SendAsync(
            HttpMethod method,
            string requestUri,
            HttpContent content = null,
            CancellationToken cancellationToken = default
        );

        Task<HttpResponseMessage> SendAsync(
            HttpMethod method,
            string requestUri,
            Dictionary<string, string> requestHeaders,
            HttpContent content = null,
            CancellationToken cancellationToken = default
        );
    }
}
