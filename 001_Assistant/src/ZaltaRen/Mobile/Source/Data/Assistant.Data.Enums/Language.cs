/*
 * Gives the app language. Uk is 0, so it is the default.
 */
namespace Assistant.Data.Enums;

public enum Language
{
    Uk = 0,
    Ru = 1
}
