/*
 * Offers dialog calls to the rest of the app by combining two services. Plain yes/no and message
 * boxes are passed straight to IDialog. Custom dialogs are opened as view models through the
 * navigation manager, which returns whether the positive action was chosen together with a typed
 * result. The parameterless and toggle variants are both built on the generic navigation call.
 */
using System.Threading.Tasks;
using Assistant.Data.Dtos.Documents;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Enums;
using Assistant.Data.Enums.Catalog;
using Assistant.Extensions;
using Assistant.ViewModel.Dialog;
using Assistant.ViewModel.Dialog.Abstract;
using RENRILIO.Dialog;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.Providers.Dialog
{
    public class AssistantDialogProvider : IAssistantDialogProvider
    {
        private readonly INavigationManager _navigationManager;
        private readonly IDialog _dialog;
        
        public AssistantDialogProvider(INavigationManager navigationManager, IDialog dialog)
        {
            _navigationManager = navigationManager;
            _dialog = dialog;
        }
        
        public Task<bool> ShowYesNoAsync(string title, string message, string positiveButtonText, string negativeButtonText)
        {
            return _dialog.ShowYesNoAsync(title, message, positiveButtonText, negativeButtonText);
        }

        public Task<bool> ShowAsync(string title, string message, string positiveButtonText = "Ок")
        {
            return _dialog.ShowAsync(title, message, positiveButtonText);
        }
        
        public async Task<(bool isPositive, TResult result)> ShowAssistantDialogAsync<TViewModel, TParameter, TResult>(TParameter parameter) where TViewModel : BaseAssistantDialogViewModel<TParameter, TResult>
        {
            return await _navigationManager.NavigateAsync<TViewModel, TParameter, (bool isPositive, TResult result)>(parameter);
        }

        public Task<(bool isPositive, TResult result)> ShowAssistantDialogAsync<TViewModel, TResult>() where TViewModel : BaseAssistantDialogViewModel<bool, TResult>
        {
            // Dialogs without their own input use bool as the parameter type and receive false.
            return ShowAssistantDialogAsync<TViewModel, bool, TResult>(false);
        }

        public async Task<(bool isPositive, bool isToggled)> ShowYesNoToggleAsync(string title, string message, string toggleOptionTitle)
        {
            // The title, message and toggle label travel to the dialog as one tuple, and the
            // dialog's bool result is returned as isToggled.
            return await ShowAssistantDialogAsync<SelectableAssistantDialogViewModel, (string title, string message, string toggleOptionTitle), bool>((title, message, toggleOptionTitle));
        }
    }
}
