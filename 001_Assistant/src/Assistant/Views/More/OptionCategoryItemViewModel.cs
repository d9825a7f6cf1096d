/*
 * Groups option items under one OptionCategory on the More screen and holds the shared command
 * that items raise when they are chosen. On a language change it raises a notification for the
 * category name and tells each child item to refresh its bound text.
 */
using Assistant.Collections;
using Assistant.Data.Enums;
using Assistant.Extensions;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.More;

public class OptionCategoryItemViewModel(ILocalizationFacade localizationFacade,
                                         OptionCategory category,
                                         ISafeAsyncCommand<MvxLocalizableItemViewModel> optionSelectedCommand)
    : MvxLocalizableItemViewModel(localizationFacade)
{
    public OptionCategory Category { get; } = category;

    /// <summary>
    /// Computed once at construction, so the notification in OnLanguageChanged makes bindings
    /// re-read this stored value.
    /// </summary>
    public string CategoryName { get; } = category.GetDescription();

    public SafeObservableCollection<OptionItemViewModel> OptionItems { get; } = new SafeObservableCollection<OptionItemViewModel>();

    public ISafeAsyncCommand<MvxLocalizableItemViewModel> OptionSelectedCommand { get; } = optionSelectedCommand;

    public override void OnLanguageChanged()
    {
        base.OnLanguageChanged();

        RaisePropertyChanged(nameof(CategoryName));

        OptionItems.ForEach(item => item.OnLanguageChanged());
    }
}
