/*
 * Row for one supported culture in the language list, holding its culture code and display name.
 * IsSelected raises change notifications so the list can move the selection mark.
 */
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.More.Language;

public class LanguageItemViewModel : MvxItemViewModel
{
    private bool isSelected;

    public LanguageItemViewModel(string culture, string nativeName)
    {
        Culture = culture;
        NativeName = nativeName;
    }

    public string Culture { get; }

    public string NativeName { get; }

    public bool IsSelected
    {
        get => isSelected;
        set => SetProperty(ref isSelected, value);
    }
}
