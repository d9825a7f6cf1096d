/*
 * Shows a localized no-internet dialog at most once per 30 seconds across all instances. The
 * last-shown time is static and is checked and updated under a static lock, so a burst of failing
 * requests produces one dialog.
 */
using Microsoft.Extensions.Logging;
using RENRILIO.Exceptions;
using RENRILIO.IoC.Abstract;
using RENRILIO.Localization.Facades;
using RENRILIO.Reporting;

namespace RENRILIO.ExceptionHandlers;

public class NoInternetExceptionHandler : ShowDialogExceptionHandler
{
    private static readonly TimeSpan DontShowMessagePeriod = TimeSpan.FromSeconds(30);
    private static readonly object NoInternetExceptionLock = new();
    private static DateTimeOffset? _lastMessageShownAtDateTimeOffset;
    private readonly Type? _callerType;
    /// <summary>
    /// Title and message pairs keyed by language code.
    /// </summary>
    private readonly Dictionary<string, (string Title, string Message)> _dialogsTexts;

    public NoInternetExceptionHandler(NoInternetException exception) : base(exception)
    {
        _callerType = exception.CallerType;

        _dialogsTexts = new()
        {
            { "uk", ("Немає з'єднання", "Перевірте підключення до інтернету") },
            { "ru", ("Нет соединения", "Проверьте подключение к интернету") },
        };
    }

    public override void Handle(LogLevel logLevel)
    {
        RenrilioLogger.Trace<NoInternetExceptionHandler>(
            new[]
            {
                ("logLevel", logLevel.ToString()),
                ("_callerType", _callerType?.FullName)
            },
            Exception);

        lock (NoInternetExceptionLock)
        {
            // Example: if a dialog was shown at second 0, an error at second 10 is suppressed and
            // one at second 31 shows the dialog again.
            if (_lastMessageShownAtDateTimeOffset != null &&
                DateTimeOffset.UtcNow - _lastMessageShownAtDateTimeOffset.Value < DontShowMessagePeriod)
            {
                return;
            }

            // The time is recorded before the dialog is queued, so errors that arrive while it is
            // pending are also suppressed.
            _lastMessageShownAtDateTimeOffset = DateTimeOffset.UtcNow;
            var dialogTexts = GetDialogTexts();
            ShowDialog(dialogTexts.Title, dialogTexts.Message);
        }
    }

    private (string Title, string Message) GetDialogTexts()
    {
        var localizationFacade = BaseCompositionRoot.Container.Resolve<ILocalizationFacade>();
        var language = localizationFacade.GetCurrentLanguage();
        // Any language without an entry falls back to the "uk" texts.
        var dialogTexts = _dialogsTexts.ContainsKey(language)
            ? _dialogsTexts[language]
            : _dialogsTexts["uk"];
        return dialogTexts;
    }
}
