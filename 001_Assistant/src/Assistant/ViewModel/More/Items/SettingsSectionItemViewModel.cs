/*
 * Holds a titled group of settings items for display. The caller supplies the properties
 * collection, and this class does not build or change it.
 */
using Assistant.Collections;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.More.Items;

public class SettingsSectionItemViewModel : MvxItemViewModel
{
    public SettingsSectionItemViewModel(
        string title,
        SafeObservableCollection<SettingsPropertyItemViewModel> properties)
    {
        Title = title;
        Properties = properties;
    }

    public string Title { get; }
    
    public SafeObservableCollection<SettingsPropertyItemViewModel> Properties { get; }
}
