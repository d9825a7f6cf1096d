/*
 * Sends HTTP requests to a changeable base address through a lazily built HttpClient whose handler
 * chain is RetryDelegatingHandler over a platform-native handler. Headers every request must carry
 * (the mobile version header added at construction, plus any Authorization token) live in a
 * concurrent dictionary, so they survive client rebuilds and are copied onto each new client. Each
 * SendAsync runs two nested one-retry Polly policies. The inner one reacts to
 * InvalidOperationException and the outer one to MisdirectedRequestException, and both await
 * EnsureInitializedAsync before retrying.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Common;
using Assistant.ExceptionAnalyzers;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Rest.Handlers;
using RENRILIO.Authorization;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using RENRILIO.Rest;

using Polly;
using Polly.Retry;

namespace Assistant.Rest;

public class AssistantRestClient : IRestClient
{
    /// <summary>
    /// One retry per policy. With the two policies nested, a request can be attempted up to four
    /// times here, and each attempt is also subject to the handler's own retries.
    /// </summary>
    private const int RequestRetryAttempts = 1;

    private readonly INativeHttpClientHandlerFactory _nativeHttpClientHandlerFactory;
    private readonly IExceptionAnalyzer _exceptionAnalyzer;
    private readonly AsyncRetryPolicy _asyncRetryPolicy;
    private readonly AsyncRetryPolicy _misdirectedRequestRetryPolicy;
    /// <summary>
    /// Source of truth for the required headers. GetClient replays them onto every new HttpClient,
    /// because a replaced client's default headers go with it.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> _requiredRequestHeaders;

    private Uri _baseUri;
    private HttpClient _httpClient;

    public AssistantRestClient(
        INativeHttpClientHandlerFactory nativeHttpClientHandlerFactory, IExceptionAnalyzer exceptionAnalyzer)
    {
        _nativeHttpClientHandlerFactory = nativeHttpClientHandlerFactory;
        _exceptionAnalyzer = exceptionAnalyzer;

        // EnsureInitializedAsync is awaited for this runtime type before the retry. The retried
        // delegate then builds a new request and calls GetClient again, which recreates the client
        // if BaseUri has changed meanwhile.
        _asyncRetryPolicy = Policy
            .Handle<InvalidOperationException>()
            .RetryAsync(RequestRetryAttempts, async (_, _) => await this.EnsureInitializedAsync(GetType()));
        // Same as above but with forceFetch: true. It catches the MisdirectedRequestException that
        // RetryDelegatingHandler throws for 421 and 503 responses.
        _misdirectedRequestRetryPolicy = Policy
            .Handle<MisdirectedRequestException>()
            .RetryAsync(RequestRetryAttempts, async (_, _) => await this.EnsureInitializedAsync(GetType(), forceFetch: true));

        _requiredRequestHeaders = new ConcurrentDictionary<string, string>();
        _requiredRequestHeaders.TryAdd(
            RequestHeadersConstants.MobileVersionRequestHeader.Key,
            RequestHeadersConstants.MobileVersionRequestHeader.Value);
    }

    /// <summary>
    /// Setting this leaves the current client in place; the next GetClient call sees the mismatch
    /// and builds a new one.
    /// </summary>
    public Uri BaseUri
    {
        get => _baseUri;
        set => _baseUri = value;
    }

    /// <summary>
    /// The token goes to the live client, if one exists, and to the required headers, so a client
    /// built later still sends it. Any existing value is cleared first, because TryAdd leaves an
    /// existing dictionary entry unchanged.
    /// </summary>
    public virtual IRestClient Authorize(AuthorizationToken authorizationToken)
    {
        RenrilioLogger.Trace<RestClient>();

        if (_requiredRequestHeaders.TryGetValue(HttpRequestHeader.Authorization.ToString(), out _) ||
            _httpClient?.DefaultRequestHeaders?.Authorization != null)
        {
            RenrilioLogger.Warn<RestClient>("Authorization header already has a value. Replacing that value with a new one.");
            ClearAuthorization();
        }

        _httpClient?.DefaultRequestHeaders.Add(HttpRequestHeader.Authorization.ToString(), authorizationToken.ToString());
        _requiredRequestHeaders.TryAdd(HttpRequestHeader.Authorization.ToString(), authorizationToken.ToString());

        return this;
    }

    /// <summary>
    /// Removes the token from both places, so clients rebuilt later are created without it.
    /// </summary>
    public void ClearAuthorization()
    {
        RenrilioLogger.Trace<RestClient>();

        if (_httpClient?.DefaultRequestHeaders?.Authorization != null)
        {
            _httpClient.DefaultRequestHeaders.Remove(HttpRequestHeader.Authorization.ToString());
        }

        _requiredRequestHeaders.TryRemove(HttpRequestHeader.Authorization.ToString(), out _);
    }

    public virtual Task<HttpResponseMessage> SendAsync(
        HttpMethod method, string requestUri, HttpContent content = null, CancellationToken cancellationToken = default)
        => _misdirectedRequestRetryPolicy
            .ExecuteAsync(() => _asyncRetryPolicy.ExecuteAsync(() =>
            {
                RenrilioLogger.Trace<RestClient>(new (string, string)[]
                {
                    (nameof(method), method.ToString()),
                    (nameof(requestUri), requestUri)
                });

                // A new message is built per attempt because HttpClient will not send the same
                // HttpRequestMessage instance twice.
                var httpRequestMessage = CreateHttpRequestMessage(method, requestUri, content);

                return GetClient().SendAsync(httpRequestMessage, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            }));

    public virtual Task<HttpResponseMessage> SendAsync(
        HttpMethod method, string requestUri, Dictionary<string, string> requestHeaders, HttpContent content = null,
        CancellationToken cancellationToken = default)
        => _misdirectedRequestRetryPolicy
            .ExecuteAsync(() => _asyncRetryPolicy.ExecuteAsync(() =>
            {
                RenrilioLogger.Trace<RestClient>(new (string, string)[]
                {
                    (nameof(method), method.ToString()),
                    (nameof(requestUri), requestUri),
                    (nameof(requestHeaders), $"{requestHeaders?.Count ?? 0}")
                });

                var httpRequestMessage = CreateHttpRequestMessage(method, requestUri, content, requestHeaders);

                return GetClient().SendAsync(httpRequestMessage, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            }));

    public HttpRequestHeaders DefaultRequestHeaders => GetClient().DefaultRequestHeaders;

    /// <summary>
    /// An entry is skipped when the message already has a header of that name. Because Where runs
    /// lazily as headers are added, and header names compare case-insensitively, keys "X-Id" and
    /// "x-id" yield only the first one enumerated.
    /// </summary>
    private static HttpRequestMessage CreateHttpRequestMessage(
        HttpMethod method, string requestUri, HttpContent content = null, Dictionary<string, string> requestHeaders = null)
    {
        var httpRequestMessage = new HttpRequestMessage(method, requestUri);

        if (content != null) httpRequestMessage.Content = content;
        if (requestHeaders?.IsNotEmpty() == true)
        {
            foreach (var requestHeader in requestHeaders
                .Where(requestHeader => !httpRequestMessage.Headers.Contains(requestHeader.Key)))
            {
                httpRequestMessage.Headers.Add(requestHeader.Key, requestHeader.Value);
            }
        }

        return httpRequestMessage;
    }

    /// <summary>
    /// The cached client is reused only while its BaseAddress equals _baseUri. Otherwise, including
    /// whenever _baseUri is null, a new client with a new handler chain replaces it.
    /// </summary>
    private HttpClient GetClient()
    {
        if (_httpClient?.BaseAddress is not null && _httpClient.BaseAddress == _baseUri) return _httpClient;

        _httpClient = new HttpClient(
            new RetryDelegatingHandler(_nativeHttpClientHandlerFactory.Create(false), _exceptionAnalyzer))
        {
            BaseAddress = _baseUri
        };

        _requiredRequestHeaders.ForEach(header => _httpClient.DefaultRequestHeaders.Add(header.Key, header.Value));

        return _httpClient;
    }
}
