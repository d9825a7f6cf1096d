/*
 * Wraps a failure; a null or empty message is replaced by a default naming the URL, otherwise the
 * given message is kept.
 */
using System;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class DocumentFailedToChangeStatusException : HandledException
{
    public DocumentFailedToChangeStatusException(string url, Exception exception, string message)
        : base(exception, string.IsNullOrEmpty(message) ? $"Can't change document status. Url: {url}" : message)
    {
    }
}
