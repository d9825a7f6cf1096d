/*
 * Wraps a failure, using a fixed default when the message is null or empty, and reports Warning as
 * its log level.
 */
using System;
using RENRILIO.Exceptions;
using Microsoft.Extensions.Logging;

namespace Assistant.Exceptions;

public class DocumentFailedToCreateException : HandledException
{
    public DocumentFailedToCreateException(Exception exception, string message)
        : base(exception, string.IsNullOrEmpty(message) ? "Can't create document." : message)
    {
    }

    protected override LogLevel LogLevel => LogLevel.Warning;
}
