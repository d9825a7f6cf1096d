/*
 * Names the product in its message by code, by id, or by a comma-joined id list, and reports
 * Information as its log level; the code-only form is protected.
 */
using System;
using System.Collections.Generic;
using RENRILIO.Exceptions;
using Microsoft.Extensions.Logging;

namespace Assistant.Exceptions;

public class ProductIsAutException : HandledException
{
    public ProductIsAutException(
        String productCode,
        Exception exception) :
        base(exception, $"Product with code `{productCode}` is AUT!")
    {
    }

    protected ProductIsAutException(string productCode) : base($"Product with code `{productCode}` is AUT!")
    {
    }

    public ProductIsAutException(long productId) : base($"Product with product id `{productId}` is AUT!")
    {
    }

    /// <summary>
    /// Ids are joined with commas, so ids 4 and 9 read `4,9`; a null sequence throws from
    /// string.Join before the base constructor runs.
    /// </summary>
    public ProductIsAutException(
        IEnumerable<long> productIds,
        Exception exception) :
        base(exception, $"Product within product ids `{string.Join(',', productIds)}` is AUT!")
    {
    }

    protected override LogLevel LogLevel => LogLevel.Information;
}
