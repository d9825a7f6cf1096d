/*
 * Sits between AssistantRestClient's HttpClient and the native handler, retrying on lost
 * connectivity and turning 421 and 503 responses into MisdirectedRequestException. Failures the
 * analyzer classes as no-internet are wrapped in NoInternetException and retried up to three
 * times, after 2, 4 and 8 seconds, for four attempts in all.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Assistant.ExceptionAnalyzers;
using Assistant.Exceptions;
using RENRILIO.Exceptions;
using Polly;

namespace Assistant.Rest.Handlers;

public class RetryDelegatingHandler : DelegatingHandler
{
    private const int RequestRetryAttempts = 3;

    private readonly IExceptionAnalyzer _exceptionAnalyzer;

    public RetryDelegatingHandler(HttpMessageHandler innerHandler, IExceptionAnalyzer exceptionAnalyzer) : base(innerHandler)
    {
        _exceptionAnalyzer = exceptionAnalyzer;
    }

    protected override async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request, CancellationToken cancellationToken) =>
        await Policy
            .Handle<NoInternetException>()
            .WaitAndRetryAsync(RequestRetryAttempts, GetSleepDuration)
            .ExecuteAsync(async _ =>
            {
                try
                {
                    // MisdirectedRequestException is not handled here; it propagates to the
                    // client's outer policy. The waits use CancellationToken.None, so only the
                    // inner send observes the caller's token.
                    return CheckMisdirectedRequest(await base.SendAsync(request, cancellationToken));
                }
                catch (Exception exception) when (_exceptionAnalyzer.IsNoInternetConnectionException(exception))
                {
                    throw new NoInternetException(exception, GetType());
                }
            }, CancellationToken.None);

    /// <summary>
    /// Polly numbers retries from 1, giving waits of 2^1, 2^2 and 2^3 seconds.
    /// </summary>
    private static TimeSpan GetSleepDuration(int retryAttempt) => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt));

    private static HttpResponseMessage CheckMisdirectedRequest(HttpResponseMessage responseMessage)
        => responseMessage.StatusCode is HttpStatusCode.MisdirectedRequest or HttpStatusCode.ServiceUnavailable
            ? throw new MisdirectedRequestException(
                responseMessage?.RequestMessage?.RequestUri?.AbsoluteUri ?? string.Empty)
            : responseMessage;
}
