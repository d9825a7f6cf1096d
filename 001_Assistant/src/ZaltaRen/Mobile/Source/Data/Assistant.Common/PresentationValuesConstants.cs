/*
 * Holds one attribute key that marks a presentation value as an override.
 */
namespace Assistant.Common;

public static class PresentationValuesConstants
{
    public const string ShouldOverridePresentationAttribute = nameof(ShouldOverridePresentationAttribute);
}
