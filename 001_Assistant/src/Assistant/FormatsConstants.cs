/*
 * Collects format strings and validation regexes for dates, prices, quantities, phone numbers and
 * HTML tags, shared as fixed values across the app.
 */
namespace Assistant.Common;

public static class FormatsConstants
{
    public const string DateTimeFilteringFormat = @"yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'";
    public const string DateFormat = "dd.MM.yyyy";
    public const string TimeFormat = "HH:mm";
    public const string JsonMediaType = "application/json";
    public const string IntPriceFormat = "#,0";
    public const string DecimalPriceFormat = "#,0.00";
    /// <summary>
    /// Allows up to five integer digits, then optionally a dot or comma followed by up to four
    /// fractional digits. Every count may be zero, so a lone separator such as "," also matches.
    /// </summary>
    public const string FractionalQuantityPattern = @"^\d{0,5}([\.,\,]\d{0,4})?$"; //example: 5,0001
    public const string FractionalAmountPattern = @"^\d{0,10}([\.,\,]\d{0,2})?$"; //example: 9999999999,01
    public const string IntegerQuantityPattern = @"^\d{0,6}$";
    public const string DecimalQuantityFormat = "0.000";
    public const string CompactDecimalFormat = "G29";
    public const string EmptyFieldValue = "-";
    public const string HtmlRegex = "<(\"[^\"]*\"|'[^']*'|[^'\">])*>";
    public const string HtmlImageRegex = "<img.*?src=\"(?<url>.*?)\".*?>";

    public class PhoneNumbers
    {
        public const int PhoneNumberLength = 13;
        public const int PhoneNumberWithoutCountryCodeLength = 9;
        public const string CountryCode = "+380";
        public const string KyivCode = "38044";
        /// <summary>
        /// Pattern accepts a partly typed number: +380 followed by zero to nine digits. FullPattern
        /// needs exactly nine digits, giving the 13 characters of PhoneNumberLength.
        /// </summary>
        public const string Pattern = @"^\+380\d{0,9}$"; //пример: +380950000000
        public const string FullPattern = @"^\+380\d{9}$"; //пример: +380950000000
        public const string CountryCodeRemoverPattern = @"(\+?3?8?0)(?!\d{10})?";

    }

    public static class OnlineDocuments
    {
        public const string FilterByDateFormat = "yyyy-MM-dd";
        public const string FullTimeFormat = "HH:mm:ss";
    }
}
