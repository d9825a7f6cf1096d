/*
 * Wraps a failure; a null or empty message falls back to a default naming the URL, and its log
 * level is Warning.
 */
using System;
using RENRILIO.Exceptions;
using Microsoft.Extensions.Logging;

namespace Assistant.Exceptions;

public class DocumentFailedToUpdateException : HandledException
{
    public DocumentFailedToUpdateException(string url, Exception exception, string message)
        : base(exception, string.IsNullOrEmpty(message) ? $"Can't update document. Url: {url}" : message)
    {
    }

    protected override LogLevel LogLevel => LogLevel.Warning;
}
