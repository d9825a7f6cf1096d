/*
 * Public callers must build this handled exception around an inner exception; only subclasses can
 * use the message-only constructor.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class ServiceEmptyWdcException : HandledException
{
    public ServiceEmptyWdcException(Exception exception) : base(exception)
    {
    }

    public ServiceEmptyWdcException(Exception exception, string message) : base(exception, message)
    {
    }

    protected ServiceEmptyWdcException(string message) : base(message)
    {
    }
}
