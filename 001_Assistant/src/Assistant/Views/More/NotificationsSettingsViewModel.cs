/*
 * Notification settings page loaded from INotificationsManager. Sections whose properties are all
 * of type "bool" become toggle sections, and every other section is dropped. Item edits arrive as
 * NotificationPropertyChangedMessage; the handler recomputes _hasChanges from each property's
 * HasChanges, and a global change also rechecks the OS permission. The first property across the
 * sections counts as the global switch: if it is on while permission is missing, the user is
 * offered the app settings and the switch is turned off. Returning to the foreground re-runs
 * initialization while the switch was on but permission is still missing. Save sends every
 * property of the loaded entity and closes the page; closing with unsaved changes asks first.
 */
using System.Collections.Immutable;
using Assistant.Collections;
using Assistant.Common;
using Assistant.Data.Entities.Notifications.Metadata;
using Assistant.Managers.Notifications;
using Assistant.Messages.Notifications;
using Assistant.Resources;
using Assistant.ViewModel.More.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Messengers;
using RENRILIO.Permissions;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;
using Microsoft.Maui.ApplicationModel;

namespace Assistant.ViewModel.More;

public class NotificationsSettingsViewModel : PageViewModel
{
    private readonly INotificationsManager _notificationsManager;
    private readonly IPermissionsManager _permissionsManager;
    private readonly IMessenger _messenger;
    private readonly IDialog _dialog;

    /// <summary>
    /// Kept from the last load so OnSaveChangesAsync can send the same property objects that the
    /// sections edit.
    /// </summary>
    private NotificationsSettingsEntity _settingsEntity;

    private IDisposable _propertyChangedSubscription;

    private bool _hasChanges;
    private bool _hasNotificationsPermission;
    private bool _hasNotificationsEnabled;

    public NotificationsSettingsViewModel(
        INotificationsManager notificationsManager,
        IPermissionsManager permissionsManager,
        IMessenger messenger,
        IDialog dialog)
    {
        _notificationsManager = notificationsManager;
        _permissionsManager = permissionsManager;
        _messenger = messenger;
        _dialog = dialog;

        Sections = new SafeObservableCollection<NotificationsSettingsSectionItemViewModel>();

        // This subscription is not added to Disposables, so Dispose releases it explicitly.
        _propertyChangedSubscription = _messenger.Subscribe<NotificationPropertyChangedMessage>(OnPropertyChangedMessage);

        SaveChangesCommand = new SafeAsyncCommand(OnSaveChangesAsync, () => _hasChanges);
    }

    public new string Title { get; private set; }

    public SafeObservableCollection<NotificationsSettingsSectionItemViewModel> Sections { get; }

    public SafeAsyncCommand SaveChangesCommand { get; }

    protected override async Task InitializeAsync()
    {
        // Clearing first lets UpdatePermissionAsync call InitializeAsync again without leaving
        // stale sections.
        await Sections.ClearAsync();

        _settingsEntity = await _notificationsManager.GetNotificationsSettingsAsync();
        Title = _settingsEntity.Label;

        var settingsTypes = _settingsEntity
                                .Sections
                                .Where(section => section.Properties.All(property => property.Type == "bool"))
                                .Select(section => new NotificationsSettingsSectionItemViewModel(section, _messenger));

        await Sections.ReplaceWithAsync(settingsTypes);

        await RaisePropertyChanged(nameof(Title));
        // The message published after the check runs through OnPropertyChangedMessage, so
        // _hasChanges and the save command reflect any toggle that the check reset.
        await CheckNotificationsPermission().ContinueWith(_ =>
            _messenger.Publish(new NotificationPropertyChangedMessage(this, _hasNotificationsEnabled, true)));
    }

    protected override async void WillEnterForeground(object sender, System.EventArgs e)
    {
        base.WillEnterForeground(sender, e);
        // The state is changed for the duration of the permission update and set back to Loaded
        // afterwards.
        ViewModelState = ViewModelState.FirstAppearing;

        await UpdatePermissionAsync();

        ViewModelState = ViewModelState.Loaded;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        _propertyChangedSubscription?.Dispose();
        _propertyChangedSubscription = null;
    }

    protected override async Task CloseAsync()
    {
        // The method returns without closing only when there are changes and the user answers No;
        // with no changes the page closes straight away.
        if (_hasChanges && !await _dialog.ShowYesNoAsync(Strings.TransportDocumentsSelectCancelTitle,
                Strings.DoYouWantToSaveDescriptionText, Strings.AppYesPascalCase, Strings.AppNoPascalCase))
        {
            return;
        }

        await NavigationManager.CloseAsync(this);
    }

    private async Task CheckNotificationsPermission()
    {
        var status = await _notificationsManager.CheckStatusAsync();
        _hasNotificationsPermission = status == PermissionStatus.Granted;

        // The global switch is the first property across all sections. If there are no properties,
        // _hasNotificationsEnabled stays false and no dialog is shown.
        var notificationsEnabled = Sections
                                   .SelectMany(section => section.Properties)
                                   .FirstOrDefault();

        _hasNotificationsEnabled = notificationsEnabled?.IsGlobal == true && notificationsEnabled.Toggle;

        if (!_hasNotificationsPermission && _hasNotificationsEnabled)
        {
            if (await _dialog.ShowYesNoAsync(Strings.AppPayAttention, Strings.NotificationsSettingTurnOnInSettingsMessage, Strings.AppYesPascalCase, Strings.AppNoPascalCase))
            {
                _permissionsManager.OpenAppSettings();
            }

            // Permission is missing inside this branch, so the expression is false and the global
            // toggle is switched off whatever the user answered.
            notificationsEnabled.Toggle = _hasNotificationsEnabled && _hasNotificationsPermission;
        }
    }

    private async Task UpdatePermissionAsync()
    {
        var status = await _notificationsManager.CheckStatusAsync();
        _hasNotificationsPermission = status == PermissionStatus.Granted;

        // Re-initialization reloads the settings from the manager and repeats the permission
        // check, which can show the dialog again.
        if (_hasNotificationsEnabled && !_hasNotificationsPermission)
        {
            await InitializeAsync();
        }
    }

    private void OnPropertyChangedMessage(NotificationPropertyChangedMessage message)
    {
        if (message.IsGlobal == true)
        {
            // This call is not awaited, so _hasChanges below is computed before the check
            // finishes, and the check may reset the toggle afterwards.
            _ = CheckNotificationsPermission();
        }

        _hasChanges = Sections.Any(section => section.Properties.Any(property => property.HasChanges));
        SaveChangesCommand.RaiseCanExecuteChanged();
    }

    private async Task OnSaveChangesAsync()
    {
        // When no entity has been loaded, an empty array is sent.
        await _notificationsManager.UpdateNotificationsSettingsAsync(_settingsEntity?.Sections
                                                                                     .SelectMany(section => section.Properties)
                                                                                     .ToArray()
                                                                 ?? []);

        await NavigationManager.CloseAsync(this);
    }
}
