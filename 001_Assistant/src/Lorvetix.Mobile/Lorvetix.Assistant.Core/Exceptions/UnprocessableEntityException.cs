/*
 * Requires a message, while the inner exception defaults to null; both go to the base.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class UnprocessableEntityException : HandledException
{
    public UnprocessableEntityException(string message, 
        Exception exception = null) : base(exception, message)
    {
    }
}
