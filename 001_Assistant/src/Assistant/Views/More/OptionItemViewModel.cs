/*
 * One selectable option row. Its label is the OptionType description, optionally followed on a new
 * line by the subtitle wrapped with '%'. Subtitle and Accessory can be set and raise change
 * notifications, while the option type and the presentation flag are fixed by the OptionTypeItem
 * given to the constructor. A language change re-raises OptionType and OptionName so the label is
 * recomputed.
 */
using Assistant.Data.Application.OptionTypes;
using Assistant.Data.Enums;
using Assistant.Extensions;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.More;

public class OptionItemViewModel : MvxLocalizableItemViewModel
{
    private string _subtitle;
    private string _accessory;

    public OptionItemViewModel(ILocalizationFacade localizationFacade,
                               OptionTypeItem optionTypeItem,
                               string subtitle = null,
                               string accessory = null)
        : base(localizationFacade)
    {
        ShouldOverridePresentationAttribute = optionTypeItem.ShouldOverridePresentationAttribute;
        OptionType = optionTypeItem.OptionType;
        // IsHasAccessory is true for every instance, even when accessory is null.
        IsHasAccessory = true;
        Accessory = accessory;
        // The subtitle is written to the field directly, so no change notification is raised
        // during construction.
        _subtitle = subtitle;
    }

    public bool ShouldOverridePresentationAttribute { get; }

    public OptionType OptionType { get; }

    /// <summary>
    /// Recomputed on each read; setting Subtitle raises a notification for Subtitle only, not for
    /// OptionName.
    /// </summary>
    public string OptionName => Subtitle.NotNullNorEmpty()
        ? $"{OptionType.GetDescription()}{System.Environment.NewLine}{Subtitle!.WrapWithSeparator('%')}"
        : OptionType.GetDescription();

    public string Subtitle
    {
        get => _subtitle;
        set => SetProperty(ref _subtitle, value);
    }

    public string Accessory
    {
        get => _accessory;
        set => SetProperty(ref _accessory, value);
    }

    public bool IsHasAccessory { get; }

    public override void OnLanguageChanged()
    {
        base.OnLanguageChanged();

        RaisePropertyChanged(nameof(OptionType));
        RaisePropertyChanged(nameof(OptionName));
    }
}
