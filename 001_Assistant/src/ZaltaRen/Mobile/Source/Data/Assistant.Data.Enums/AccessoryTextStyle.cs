/*
 * Lists the text styles for an accessory label. None is the default.
 */
namespace Assistant.Data.Enums;

public enum AccessoryTextStyle
{
    None,
    Primary,
    Accent,
    BadgeBorder
}
