using System.Threading.Tasks;
using Assistant.ViewModel.Dialog.Abstract;

namespace Assistant.Providers.Dialog;

public interface IAssistantDialogProvider
{
    Task<bool> ShowYesNoAsync(string title, string message, string positiveButtonText, string negativeButtonText);

    Task<bool> ShowAsync(string title, string message, string positiveButtonText = "Ок");

    Task<(bool result, TResult data)> ShowAssistantDialogAsync<TViewModel, TParameter, TResult>(TParameter parameter)
        where TViewModel : BaseAssistantDialogViewModel<TParameter, TResult>;

    Task<(bool result, TResult data)> ShowAssistantDialogAsync<TViewModel, TResult>()
        where TViewModel : BaseAssistantDialogViewModel<bool, TResult>;

    Task<(bool result, bool isToggled)> ShowYesNoToggleAsync(string title, string message, string toggleOptionTitle);
}
