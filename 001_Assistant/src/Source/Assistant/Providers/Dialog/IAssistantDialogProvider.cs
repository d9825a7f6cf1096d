/*
 * Declares dialog display: yes/no and single-button alerts, a yes/no with a toggle, and typed
 * custom dialogs whose view model must derive from BaseAssistantDialogViewModel. Custom dialogs
 * return a tuple of isPositive and a result; the parameterless overload fixes the parameter type
 * to bool.
 */
using System.Threading.Tasks;
using Assistant.ViewModel.Dialog.Abstract;

namespace Assistant.Providers.Dialog;

public interface IAssistantDialogProvider
{
    Task<bool> ShowYesNoAsync(string title, string message, string positiveButtonText, string negativeButtonText);

    Task<bool> ShowAsync(string title, string message, string positiveButtonText = "Ок");

    Task<(bool isPositive, TResult result)> ShowAssistantDialogAsync<TViewModel, TParameter, TResult>(TParameter parameter)
        where TViewModel : BaseAssistantDialogViewModel<TParameter, TResult>;

    Task<(bool isPositive, TResult result)> ShowAssistantDialogAsync<TViewModel, TResult>()
        where TViewModel : BaseAssistantDialogViewModel<bool, TResult>;

    Task<(bool isPositive, bool isToggled)> ShowYesNoToggleAsync(string title, string message, string toggleOptionTitle);
}
