/*
 * How the app was launched: normally, from a push, or by deep link.
 */
namespace Assistant.Data.Enums;

public enum ApplicationStartType
{
    Regular,
    Push,
    DeepLink
}
