/*
 * Handled exception with three public constructors (inner exception, inner exception plus message,
 * message alone), each forwarding unchanged to HandledException.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class CrmUserClientLocationException : HandledException
{
    public CrmUserClientLocationException(Exception exception)
        : base(exception)
    {
    }

    public CrmUserClientLocationException(Exception exception, string message)
        : base(exception, message)
    {
    }

    public CrmUserClientLocationException(string message)
        : base(message)
    {
    }
}
