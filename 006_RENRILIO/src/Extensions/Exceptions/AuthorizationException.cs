/*
 * A HandledException raised when authorization fails and logged at Warning level; LoginManager
 * wraps ApiException from the login request in it.
 */
using System;
using RENRILIO.Exceptions;
using Microsoft.Extensions.Logging;

namespace RENRILIO.Authorization.Exceptions;

public class AuthorizationException : HandledException
{
    public AuthorizationException(Exception exception) : base(exception)
    {
    }
    
    public AuthorizationException(string message, Exception exception = null) : base(exception, message)
    {
    }

    protected AuthorizationException(string message) : base(message)
    {
    }
    
    protected override LogLevel LogLevel => LogLevel.Warning;
}
