/*
 * Handled exception built from an inner exception, a message, or both, with each constructor
 * forwarding straight to the base.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class ApiResourceNotFoundException : HandledException
{
    public ApiResourceNotFoundException(Exception exception) : base(exception)
    {
    }

    public ApiResourceNotFoundException(Exception exception, string message) : base(exception, message)
    {
    }

    public ApiResourceNotFoundException(string message) : base(message)
    {
    }
}
