/*
 * Chooses whether a barcode search looks for products or services.
 */
using System.ComponentModel;

namespace Assistant.Data.Enums;

public enum BarcodeSearchMode
{
    [Description("ProductTitle")]
    Product,
    [Description("ServiceTitle")]
    Service
}
