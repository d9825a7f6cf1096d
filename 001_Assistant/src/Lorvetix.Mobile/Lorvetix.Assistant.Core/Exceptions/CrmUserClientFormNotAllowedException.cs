/*
 * Only the message constructor is public; wrapping an inner exception, with or without a message,
 * is left to subclasses through protected constructors.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class CrmUserClientFormNotAllowedException : HandledException
{
    public CrmUserClientFormNotAllowedException(string message)
        : base(message)
    {
    }

    protected CrmUserClientFormNotAllowedException(Exception exception)
        : base(exception)
    {
    }

    protected CrmUserClientFormNotAllowedException(Exception exception, string message)
        : base(exception, message)
    {
    }
}
