/*
 * Wraps an optional inner exception, with a message that embeds the requested URL.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class MisdirectedRequestException : HandledException
{
    public MisdirectedRequestException(String url, Exception exception = null)
        : base(exception, $"Requested resource is not found {url}")
    {
    }
}
