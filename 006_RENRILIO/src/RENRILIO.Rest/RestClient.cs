/*
 * An HttpClient that also manages the Authorization default header and offers SendAsync overloads.
 * These build a request from a method, a URI, optional content and optional per-request headers.
 * Responses return as soon as the headers arrive (ResponseHeadersRead), so the caller reads the
 * body stream afterwards, for example through HttpResponseMessageHandler. Authorize and
 * ClearAuthorization change DefaultRequestHeaders, which is shared by every later request on this
 * instance.
 */
using RENRILIO.Authorization;
using RENRILIO.Extensions;
using RENRILIO.Reporting;

using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace RENRILIO.Rest
{
    public class RestClient : HttpClient, IRestClient
    {
        public RestClient() { }

        public RestClient(HttpMessageHandler handler) : base(handler) { }

        public virtual IRestClient Authorize(AuthorizationToken authorizationToken)
        {
            RenrilioLogger.Trace<RestClient>();
            // Checks the typed Authorization property, which reflects a header added by name.
            var tokenIsSpecified = DefaultRequestHeaders.Authorization != null;

            if (tokenIsSpecified)
            {
                RenrilioLogger.Warn<RestClient>("Authorization header already has a value. Replacing that value with a new one.");
                // Removing first keeps a single Authorization value instead of adding a second
                // one.
                ClearAuthorization();
            }

            // Added by name from the token's string form. Add validates the value's format.
            DefaultRequestHeaders.Add("Authorization", authorizationToken.ToString());

            return this;
        }

        public void ClearAuthorization()
        {
            RenrilioLogger.Trace<RestClient>();
            // Remove returns false without throwing when no header is present.
            DefaultRequestHeaders.Remove("Authorization");
        }

        public virtual async Task<HttpResponseMessage> SendAsync(
            HttpMethod method,
            string requestUri,
            HttpContent content = null,
            CancellationToken cancellationToken = default
        )
        {
            RenrilioLogger.Trace<RestClient>(new[] { ("method", method.ToString()), ("requestUri", requestUri) });

            var request = CreateHttpRequestMessage(method, requestUri, content);
            // Completes after the headers arrive, which leaves the content unbuffered.
            var response = await base.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);

            return response;
        }

        public virtual async Task<HttpResponseMessage> SendAsync(
            HttpMethod method,
            string requestUri,
            Dictionary<string, string> requestHeaders,
            HttpContent content = null,
            CancellationToken cancellationToken = default
        )
        {
            RenrilioLogger.Trace<RestClient>(new[] { ("method", method.ToString()), ("requestUri", requestUri), ("requestHeaders", $"{requestHeaders?.Count ?? 0}") });

            var request = CreateHttpRequestMessage(method, requestUri, content, requestHeaders);
            var response = await base.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);

            return response;
        }

        private static HttpRequestMessage CreateHttpRequestMessage(
            HttpMethod method,
            string requestUri,
            HttpContent content = null,
            Dictionary<string, string> requestHeaders = null
        )
        {
            var httpRequestMessage = new HttpRequestMessage(method, requestUri);

            if (content != null)
            {
                httpRequestMessage.Content = content;
            }

            // Per-request headers are added to the message itself, on top of the client's default
            // headers.
            if (requestHeaders.IsNotEmpty())
            {
                // The filter is lazy and is evaluated while headers are added. With a
                // case-sensitive dictionary holding "X-Id" and "x-id", the second is skipped
                // because header lookup ignores case.
                var headers = requestHeaders
                    .Where(requestHeader => !httpRequestMessage.Headers.Contains(requestHeader.Key));

                foreach (var requestHeader in headers)
                {
                    // Request headers reject content header names such as Content-Type; those
                    // belong on the HttpContent.
                    httpRequestMessage.Headers.Add(requestHeader.Key, requestHeader.Value);
                }
            }

            return httpRequestMessage;
        }

        /// <summary>
        /// Explicit implementation that exposes the inherited default headers through the
        /// interface.
        /// </summary>
        HttpRequestHeaders IRestClient.DefaultRequestHeaders => DefaultRequestHeaders;
    }
}
