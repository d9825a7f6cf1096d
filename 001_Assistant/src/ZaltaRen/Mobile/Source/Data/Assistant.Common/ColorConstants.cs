/*
 * Holds hex colour strings for screens, grouped by area into nested classes. The top-level values
 * act as shared bases, and some nested constants are defined from them. Because these are
 * compile-time constants, changing a base changes every constant built from it.
 */
namespace Assistant.Common;

public static class ColorConstants
{
    public const string BlackColor = "#000000";
    public const string RedAccentColor = "#F44336";

    /// <summary>
    /// Private, so it can be reached only inside this class. ProductBadge.ERecoveryBgColor and
    /// TradeDocuments.DocumentsGreyColor expose this same value under their own names.
    /// </summary>
    private const string GreyColor = "#E8EBEE";

    /// <summary>
    /// Colours come in pairs: a stronger text or accent colour and a lighter background colour with
    /// the same hue name.
    /// </summary>
    public static class OnlineDocuments
    {
        public const string YellowColor = "#FBAE2B";
        public const string BackgroundYellowColor = "#FFF7DE";
        public const string BlueColor = "#2B6FCB";
        public const string BackgroundBlueColor = "#DAEBFF";
        public const string GreenColor = "#389F86";
        public const string BackgroundGreenColor = "#E3F9E7";
        public const string RedColor = "#D86E56";
        public const string BackgroundRedColor = "#FDE1DF";

        public const string OnlineOrderProductTextGreenColor = "#4CAF50";

        public const string OnlineOrderProductRefusedBackgroundColor = "FDE1DF";
        public const string OnlineOrderProductRefusedTextColor = "#F44336";
    }

    /// <summary>
    /// Each badge background colour has a matching text colour of the same hue name.
    /// </summary>
    public static class OnlineDocumentsBadges
    {
        public const string BlueColor = "#DAEBFF";
        public const string GreenColor = "#E3F9E7";
        public const string PurpleColor = "#E4E5F8";
        
        public const string BlueTextColor = "#5D77C0";
        public const string GreenTextColor = "#389F86";
        public const string PurpleTextColor = "#5D77C0";
    }
    
    /// <summary>
    /// ProductAotTextColor reuses RedAccentColor, so both always stay equal.
    /// </summary>
    public static class ProductBadge
    {
        public const string ERecoveryBgColor = GreyColor;
        public const string ProductVtmBgColor = "#FFEB99";
        public const string ProductAotBgColor = "#FDE1DF";
        public const string ProductAotTextColor = RedAccentColor;
        public const string White = "#FFFFFF";
    }

    public static class TradeDocuments
    {
        public const string DocumentsGreyColor = GreyColor;
        public const string DocumentsPurpleColor = "#E4E5F8";
        public const string DocumentsYellowColor = "#FFF7DE";
        public const string DocumentsBlueColor = "#DAEBFF";
        public const string DocumentsGreenColor = "#E3F9E7";
        public const string DocumentsRedColor = "#FDE1DF";
    }
}
