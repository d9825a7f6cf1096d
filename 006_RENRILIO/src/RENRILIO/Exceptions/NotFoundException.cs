/*
 * A warning-level exception; the URL constructor keeps the inner exception and builds a message
 * that ends with the requested URL.
 */
using Microsoft.Extensions.Logging;

namespace RENRILIO.Exceptions;

public class NotFoundException : HandledException
{
    public NotFoundException(string message)
        : base(message)
    {
    }

    public NotFoundException(string url, Exception exception)
        : base(exception, $"Requested resource is not found {url}")
    {
    }

    protected override LogLevel LogLevel => LogLevel.Warning;
}
