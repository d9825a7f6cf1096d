/*
 * Represents one boolean app setting identified by SettingsKey. Changing IsSelected publishes a
 * SettingsPropertyChangedMessage carrying this item, so a listener can store the new value.
 */
using Assistant.Messages.Notifications;
using RENRILIO.Messengers;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.More.Items;

public class SettingsPropertyItemViewModel : MvxItemViewModel
{
    private readonly IMessenger _messenger;
    private bool _isSelected;

    public SettingsPropertyItemViewModel(string title, string settingsKey, bool originalValue, IMessenger messenger)
    {
        _messenger = messenger;
        // The initial value is written to the field directly, so no message is published at
        // construction.
        _isSelected = originalValue;
        Title = title;
        SettingsKey = settingsKey;
    }

    public string Title { get; }

    public string SettingsKey { get; }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            if (SetProperty(ref _isSelected, value))
            {
                _messenger.Publish(new SettingsPropertyChangedMessage(this));
            }
        }
    }
}
