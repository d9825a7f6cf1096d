/*
 * Language picker that returns the chosen language's display name when it closes. The constructor
 * builds one item per supported culture from the localization facade, then marks the current
 * language, falling back to the first culture when the current one is not in the list. Selecting a
 * row moves the single selection mark, switches the app language at once and raises a change
 * notification for ResourceManager.
 */
using System.Globalization;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.More.Language;

public class SelectLanguageViewModel : PageViewModelWithResult<string>
{
    private string selectedLanguageNativeName;

    public SelectLanguageViewModel()
    {
        // Must run before InitializeSelectedLanguage, which searches Languages.
        InitLanguages();
        InitializeSelectedLanguage();
        ChangeLanguageCommand = new SafeCommand<LanguageItemViewModel>(OnLanguageChanged);
    }

    public IList<LanguageItemViewModel> Languages { get; private set; }

    public ISafeCommand<LanguageItemViewModel> ChangeLanguageCommand { get; }

    protected override Task CloseAsync()
    {
        return NavigationManager.CloseAsync<string>(this, selectedLanguageNativeName);
    }

    private void OnLanguageChanged(LanguageItemViewModel selectedLanguage)
    {
        // Relies on exactly one item being selected, which the constructor ensures; First throws
        // if no item in Languages is selected.
        var selectedLanguageItemViewModel = Languages.First(lang => lang.IsSelected);

        // if already selected
        if (selectedLanguageItemViewModel.Culture == selectedLanguage.Culture)
        {
            return;
        }

        selectedLanguageItemViewModel.IsSelected = false;
        selectedLanguage.IsSelected = true;
        selectedLanguageNativeName = selectedLanguage.NativeName;

        // The language switches immediately, before the page closes.
        LocalizationFacade.SetCurrentLanguage(selectedLanguage.Culture);

        RaisePropertyChanged(nameof(ResourceManager));
    }

    private void InitLanguages()
    {
        Languages = LocalizationFacade.GetSupportedCultures().Select(GetLanguage).ToList();
    }

    private static LanguageItemViewModel GetLanguage(string culture)
    {
        var nativeName = new CultureInfo(culture)
            .NativeName
            .CapitalizeFirstChar();

        return new LanguageItemViewModel(culture, nativeName);
    }

    private void InitializeSelectedLanguage()
    {
        var selectedLanguage = LocalizationFacade.GetCurrentLanguage();

        var selectedLanguageItemViewModel = Languages.FirstOrDefault(x => x.Culture == selectedLanguage)
                                            ?? Languages.First();

        selectedLanguageItemViewModel.IsSelected = true;

        selectedLanguageNativeName = selectedLanguageItemViewModel.NativeName;
    }
}
