/*
 * A list row that only carries a fixed message, used as the top banner about the user's access or
 * work status.
 */
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.More;
public class NoRoleItemViewModel : MvxLocalizableItemViewModel
{
    public string Message { get; }

    public NoRoleItemViewModel(string message, ILocalizationFacade localizationFacade)
        : base(localizationFacade)
    {
        Message = message;
    }
}
