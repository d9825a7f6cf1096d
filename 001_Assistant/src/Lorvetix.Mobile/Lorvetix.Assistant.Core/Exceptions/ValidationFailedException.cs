/*
 * Keeps the per-field validation errors with the exception, each key mapped to an array of
 * messages.
 */
using System;
using System.Collections.Generic;
using RENRILIO.Exceptions;

namespace Assistant.Exceptions;

public class ValidationFailedException : HandledException
{
    public ValidationFailedException(Exception exception, IDictionary<string, string[]> validationErrors)
        : base(exception, GetErrorMessage(validationErrors))
    {
        ValidationErrors = validationErrors;
    }

    public IDictionary<string, string[]> ValidationErrors { get; }

    private static string GetErrorMessage(IDictionary<string, string[]> validationErrors)
    {
        // A null dictionary yields an empty message rather than throwing.
        return validationErrors?.ToString() ?? string.Empty;
    }
}
