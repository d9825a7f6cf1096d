/*
 * CSS font sources and sizes for generated HTML; em scales from the parent font, rem from the
 * root.
 */
namespace Assistant.Droid.Common
{
    public static class HtmlConstants
    {
        public const string RegularFontSrc = "url('roboto.ttf')";

        public const string BoldFontSrc = "url('roboto_bold.ttf')";

        public const string RegularFontSize = "1.6em";
        
        public const string BoldFontSize = "1.7rem";
    }
}
