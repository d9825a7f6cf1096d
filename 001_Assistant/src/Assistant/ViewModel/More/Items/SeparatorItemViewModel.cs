/*
 * Empty list item that places a visual separator among the More items; it carries only the
 * localization facade that its base class requires.
 */
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.More.Items;

public class SeparatorItemViewModel : MvxLocalizableItemViewModel
{
    public SeparatorItemViewModel(ILocalizationFacade localizationFacade) : base(localizationFacade)
    {
    }
}
