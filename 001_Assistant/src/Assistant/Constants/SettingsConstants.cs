/*
 * Names the preference key for the scanner animation toggle; the key equals the field's own name.
 */
namespace Assistant.Common;

public static class SettingsConstants
{
    public static string ScannerAnimationEnabled = nameof(ScannerAnimationEnabled);
}
