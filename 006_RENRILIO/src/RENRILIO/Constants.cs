/*
 * Shared keys: the preferences key for the saved language and two-letter culture codes.
 */
namespace RENRILIO.Localization
{
    public class Constants
    {
        public const string CurrentLanguageKey = "CurrentLanguage";

        public const string UkrainianCultureTwoLetterIsoName = "uk";
        public const string RussianCultureTwoLetterIsoName = "ru";
    }
}
