/*
 * Outside code creates this handled exception from a message alone; its wrapping constructors are
 * protected, so only subclasses can attach an inner exception.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class CrmEditClientFormValidationException : HandledException
{
    public CrmEditClientFormValidationException(string message)
        : base(message)
    {
    }

    protected CrmEditClientFormValidationException(Exception exception)
        : base(exception)
    {
    }

    protected CrmEditClientFormValidationException(Exception exception, string message)
        : base(exception, message)
    {
    }
}
