/*
 * Holds fixed web addresses for the manual, help, vacancies and portal bot pages. All four are
 * compile-time constants, so the addresses cannot change at run time.
 */
namespace Assistant.Common;

public static class UrlsConstants
{
    public const string AppManualUrl = "https://mobilesupport.example";
    public const string AppHelpUrl = "https://feedback-bot.example";
    public const string VacanciesUrl = "https://retailer.example/ua/info/vakansyy/?hide_layout=Y";
    public const string PortalBotUrl = "https://portal-bot.example";
}
