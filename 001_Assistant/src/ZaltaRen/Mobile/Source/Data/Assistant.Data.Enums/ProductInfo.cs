/*
 * Lists the product info tabs with their title keys.
 */
using System.ComponentModel;

namespace Assistant.Data.Enums;

public enum ProductInfo
{
    [Description("GeneralTitle")]
    General,
    [Description("PropertiesTitle")]
    Properties,
    [Description("LeftoverTitle")]
    LeftOver,
}
