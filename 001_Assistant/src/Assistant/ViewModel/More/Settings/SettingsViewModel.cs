/*
 * Settings page that InitializeAsync builds from one scanner section, whose single toggle is
 * seeded from Preferences. Item changes arrive as SettingsPropertyChangedMessage through the
 * messenger, and the first one sets SettingsChanged and enables ApplyChangesCommand. Applying
 * writes each toggle back to Preferences, publishes a message for each item, and then closes the
 * page.
 */
using Assistant.Collections;
using Assistant.Common;
using Assistant.Messages.Notifications;
using Assistant.Resources;
using Assistant.ViewModel.More.Items;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using Microsoft.Maui.Storage;

namespace Assistant.ViewModel.More;

public class SettingsViewModel : PageViewModel
{
    private IDisposable _propertyChangedSubscription;

    public SettingsViewModel()
    {
        // The subscription is registered with Disposables and also kept in a field, so Dispose can
        // release it directly.
        _propertyChangedSubscription = Messenger.Subscribe<SettingsPropertyChangedMessage>(OnPropertyChangedMessage).DisposeWith(Disposables);

        SettingsCollection = new SafeObservableCollection<SettingsSectionItemViewModel>();
        // The predicate is re-evaluated only when RaiseCanExecuteChanged is called, and
        // OnPropertyChangedMessage is what calls it.
        ApplyChangesCommand = new SafeAsyncCommand(ApplyChanges, () => SettingsChanged);
    }

    public bool SettingsChanged { get; set; }

    public SafeObservableCollection<SettingsSectionItemViewModel> SettingsCollection { get; }

    public ISafeAsyncCommand ApplyChangesCommand { get; }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        var scannerSettings = new SettingsPropertyItemViewModel(
            Strings.SettingsScannerAnimationTitle,
            SettingsConstants.ScannerAnimationEnabled,
            Preferences.Get(SettingsConstants.ScannerAnimationEnabled, false),
            Messenger);

        var scanner = new SettingsSectionItemViewModel(Strings.SettingsScannerSectionTitle, [scannerSettings]);

        await SettingsCollection.ReplaceWithAsync([scanner]);
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        _propertyChangedSubscription?.Dispose();
        _propertyChangedSubscription = null;
    }

    private async Task ApplyChanges()
    {
        foreach (var section in SettingsCollection)
        {
            foreach (var setting in section.Properties)
            {
                // Only SettingsPropertyItemViewModel entries are saved; any other item kind in a
                // section is skipped.
                if (setting is SettingsPropertyItemViewModel settingsCollectionItem)
                {
                    Preferences.Set(settingsCollectionItem.SettingsKey, settingsCollectionItem.IsSelected);

                    Messenger.Publish(new SettingsPropertyChangedMessage(setting));
                }
            }
        }

        await NavigationManager.CloseAsync(this);
    }

    private void OnPropertyChangedMessage(SettingsPropertyChangedMessage message)
    {
        // Nothing in this view model sets SettingsChanged back to false, so a single change keeps
        // Apply enabled.
        SettingsChanged = true;
        RaisePropertyChanged(nameof(SettingsChanged));
        ApplyChangesCommand.RaiseCanExecuteChanged();
    }
}
