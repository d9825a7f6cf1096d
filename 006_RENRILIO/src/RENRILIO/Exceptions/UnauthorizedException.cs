/*
 * A warning-level exception whose message names the URL and says "no token" for a null or empty
 * token, otherwise "token rejected"; the token itself never appears.
 */
using Microsoft.Extensions.Logging;

namespace RENRILIO.Exceptions;

public class UnauthorizedException : HandledException
{
    public UnauthorizedException(string url, string authorizationToken)
        : base($"Unauthorized request {url} ({(string.IsNullOrEmpty(authorizationToken) ? "no token" : "token rejected")})")
    {
    }

    protected override LogLevel LogLevel => LogLevel.Warning;
}
