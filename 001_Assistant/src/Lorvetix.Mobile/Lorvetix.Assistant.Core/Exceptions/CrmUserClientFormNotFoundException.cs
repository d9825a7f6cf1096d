/*
 * Public code builds it from a message; the two protected constructors let subclasses wrap an
 * inner exception, optionally with a message.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class CrmUserClientFormNotFoundException : HandledException
{
    public CrmUserClientFormNotFoundException(string message)
        : base(message)
    {
    }

    protected CrmUserClientFormNotFoundException(Exception exception)
        : base(exception)
    {
    }

    protected CrmUserClientFormNotFoundException(Exception exception, string message)
        : base(exception, message)
    {
    }
}
