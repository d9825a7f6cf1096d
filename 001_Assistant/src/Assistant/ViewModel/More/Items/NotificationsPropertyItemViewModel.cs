/*
 * Binds one notification setting to a switch and keeps the other settings in step through the
 * messenger. Toggling writes the value into the entity and publishes
 * NotificationPropertyChangedMessage, marked with whether this is the global switch. Every
 * instance subscribes to that message, and non-global items copy the global state into Enabled.
 * HasChanges compares the toggle with the value captured at construction.
 */
using System;
using Assistant.Data.Entities.Notifications.Metadata;
using Assistant.Messages.Notifications;
using RENRILIO.Messengers;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.More.Items;

public class NotificationsPropertyItemViewModel : MvxItemViewModel
{
    /// <summary>
    /// The property name that marks the global on/off switch for notifications.
    /// </summary>
    private const string GlobalSettingName = "enable-notifications";
    
    private readonly NotificationsPropertyEntity _property;
    private readonly IMessenger _messenger;
    private readonly bool _originalValue;

    private IDisposable? _propertyChangedSubscription;
    
    private bool _toggle;

    public NotificationsPropertyItemViewModel(NotificationsPropertyEntity property, IMessenger messenger)
    {
        _property = property;
        _messenger = messenger;
        // A null value is read as false, both for the change baseline and for the initial toggle.
        _originalValue = (bool)(property.Value ?? false);
        _propertyChangedSubscription = _messenger.Subscribe<NotificationPropertyChangedMessage>(OnPropertyChangedMessage);
        _toggle = (bool?)_property.Value ?? false;
        // Items start enabled whatever the global switch currently holds; only a later global
        // message changes Enabled.
        Enabled = true;
    }
    
    public string? Title => _property.Label;

    public string? Subtitle => _property.Description;

    public bool HasChanges => Toggle != _originalValue;

    public bool Enabled { get; private set; }

    public bool Toggle
    {
        get => _toggle;
        set
        {
            if (SetProperty(ref _toggle, value))
            {
                _property.Value = _toggle;
                // The global item also receives its own message but ignores it, because only
                // non-global items react.
                _messenger.Publish(new NotificationPropertyChangedMessage(this, _toggle, IsGlobal));
            }
        }
    }

    public bool IsGlobal => _property.Name == GlobalSettingName;

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Disposing the subscription stops a removed item from reacting to later messages.
        _propertyChangedSubscription?.Dispose();
        _propertyChangedSubscription = null;
    }

    private void OnPropertyChangedMessage(NotificationPropertyChangedMessage message)
    {
        if (!IsGlobal)
        {
            bool isGlobalConfig = message.IsGlobal is true;
            
            if (isGlobalConfig)
            {
                Enabled = message.State;
                RaisePropertyChanged(nameof(Enabled));
            }
        }
    }
}
