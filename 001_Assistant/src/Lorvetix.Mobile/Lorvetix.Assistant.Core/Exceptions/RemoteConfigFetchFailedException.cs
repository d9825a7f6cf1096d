/*
 * Handled exception with public constructors for an inner exception, an inner exception with a
 * message, and a message alone.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class RemoteConfigFetchFailedException : HandledException
{
    public RemoteConfigFetchFailedException(Exception exception) : base(exception)
    {
    }

    public RemoteConfigFetchFailedException(Exception exception, string message) : base(exception, message)
    {
    }

    public RemoteConfigFetchFailedException(string message) : base(message)
    {
    }
}
