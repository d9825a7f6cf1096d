/*
 * Decides whether an exception means the connection was lost. It first checks the inner
 * WebException's status, then the outer exception's type, and derived analyzers can override the
 * whole test.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Assistant.ExceptionAnalyzers;

public abstract class ExceptionAnalyzerBase : IExceptionAnalyzer
{
    public virtual bool IsNoInternetConnectionException(Exception exception)
    {
        var result = false;
        if (exception.InnerException is WebException webException)
        {
            result = webException.Status == WebExceptionStatus.ConnectFailure || webException.Status == WebExceptionStatus.Timeout;
        }
        
        // Any of these outer types counts on its own, even when the inner status check came out
        // false.
        return result || exception is HttpRequestException 
                      || exception is OperationCanceledException 
                      || exception is TaskCanceledException
                      || exception is WebException;
    }
}
