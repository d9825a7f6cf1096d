/*
 * Holds app-wide helpers and the fixed numbers, strings, delays and defaults that other code reads
 * directly. AppHelper builds a descending list of payment percentages and reads the UI language
 * from device preferences. Constants groups the timing values in milliseconds, digit counts for
 * rounding and formatting, image sizes and search thresholds.
 */
using System;
using Assistant.Data.Enums;
using Microsoft.Maui.Storage;

namespace Assistant.Common;

public static class AppHelper
{
    /// <summary>
    /// Yields 100, 95, 90 and so on down to 5, which is twenty values in all. 0 is never produced
    /// because the loop stops once i drops below 5. Being an iterator, the sequence is rebuilt on
    /// each enumeration.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<int> GetPaymentParts()
    {
        for (var i = 100; i >= 5; i -= 5)
        {
            yield return i;
        }
    }

    public static Language GetCurrentLanguage()
    {
        // Only the stored value "ru" maps to Ru. A missing key falls back to "uk", and any other
        // stored value also yields Uk.
        return Preferences.Get("CurrentLanguage", "uk") == "ru" ? Language.Ru : Language.Uk;
    }
}

public static class Constants
{
    /// <summary>
    /// Sentinel for unset ids and indices. DefaultProductId reuses it, so the default product id is
    /// -1.
    /// </summary>
    public const int NotSet = -1;
    public const char CommaSeparator = ',';
    public const string CommaDecimalSeparator = ",";
    public const string DotDecimalSeparator = ".";
    public const int SecondInMilliseconds = 1000;
    public const int ThirtySecondsInMilliseconds = 30000;
    public const int DelayBetweenContinuousScans = 2500;
    public const int DelayScannerAutoFocus = 3000;
    public const int MinimumScanInterval = 100;
    public const int DefaultScanInterval = 500;
    public const int CloseAnimationDelay = 100;
    /// <summary>
    /// Fractional digit counts differ by use: quantities use 3, prices 2, accuracy 8 and Potamus
    /// values 6.
    /// </summary>
    public const int NumberOfFractionalDigits = 3;
    public const int PriceFractionalDigits = 2;
    public const int AccuracyFractionalDigits = 8;
    public const int PotamusFractionalDigits = 6;
    public static readonly TimeSpan UndoAnimationDuration = TimeSpan.FromSeconds(3);
    public const int DialogSendingDelay = 750;
    public const int BarcodeImageSize = 300;
    public const int BarcodeImageSizeLarge = 700;
    public const string DefaultUnitName = "_";
    public const long DefaultProductId = NotSet;
    public const float MaximumScreenBrightnessPercentageValue = 1f;
    public const int DaysInWeek = 7;
    public const int MetersInKilometer = 1000;
    public const int GetPositionTimeOutInSeconds = 10;
    public const string GetImagePathByVendorCodeTemplateString = "https://shop.example/p/?POTAMUS_ID={0}&img=1";
    public const string OtpSecret = "OtpSecret";
    public const string AndroidAppLink = "https://play.google.com/store/apps/details?id=com.alrivel.eassisstant";
    public const string IosAppLinkLink = "https://apps.apple.com/us/app/assistant/id1659088909";
    public const int MinimalSearchPatternLength = 3;
    public const int MinimalSettlementSearchPatternLength = 2;
    public static readonly decimal DefaultKoefValue = 1M;
    public const int DefaultDebounceMilliseconds = 800;
}
