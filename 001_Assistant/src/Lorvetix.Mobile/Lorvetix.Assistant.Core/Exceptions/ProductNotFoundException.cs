/*
 * Names the missing product by code, by id, or by a comma-joined id list, and reports Warning as
 * its log level. Each form takes an inner exception except the protected code-only form.
 */
using System;
using System.Collections.Generic;
using RENRILIO.Exceptions;
using Microsoft.Extensions.Logging;

namespace Assistant.Exceptions;

public class ProductNotFoundException : HandledException
{
    public ProductNotFoundException(
        String productCode,
        Exception exception) :
        base(exception, $"Product with code `{productCode}` could not be found!")
    {
    }

    protected ProductNotFoundException(string productCode) : base($"Product with code `{productCode}` could not be found!")
    {
    }

    public ProductNotFoundException(
        long productId,
        Exception exception) :
        base(exception, $"Product with product id `{productId}` could not be found!")
    {
    }

    /// <summary>
    /// A null id sequence throws ArgumentNullException from string.Join before the base constructor
    /// runs.
    /// </summary>
    public ProductNotFoundException(
        IEnumerable<long> productIds,
        Exception exception) :
        base(exception, $"Product within product ids `{string.Join(',', productIds)}` could not be found!")
    {
    }

    protected override LogLevel LogLevel => LogLevel.Warning;
}
