/*
 * Handled exception that always wraps an inner exception, optionally with a message; it has no
 * message-only constructor.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions.Portal;

public class IncorrectVerificationCodeException : HandledException
{
    public IncorrectVerificationCodeException(System.Exception exception) : base(exception)
    {
    }

    public IncorrectVerificationCodeException(Exception exception, string message) : base(exception, message)
    { 
    }
}
