/*
 * A contract for message, yes/no and alert dialogs and for a date prompt that uses the
 * Acr.UserDialogs config and result types; the alert and the prompt accept an optional
 * cancellation token.
 */
using Acr.UserDialogs;

namespace RENRILIO.Dialog;

public interface IDialog
{
    Task<bool> ShowAsync(string title, string message, string positiveButtonText = "Ок");

    Task<bool> ShowYesNoAsync(string title, string message, string positiveButtonText, string negativeButtonText);

    Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);

    Task<DatePromptResult> DatePromptAsync(DatePromptConfig config, CancellationToken? cancelToken = null);
}
