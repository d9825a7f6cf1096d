/*
 * Page shown when a permission of type TPermission is denied. It lets the user open the app
 * settings and closes itself with a true result once the permission is granted, checking each time
 * the app returns to the foreground.
 */
using RENRILIO.Commands;
using RENRILIO.Permissions;
using RENRILIO.ViewModel;
using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace Assistant.ViewModel.Denied;

public abstract class PermissionDeniedBaseViewModel<TPermission> :
    PageViewModelWithResult<
        bool> where TPermission : BasePermission, new()
{
    private readonly IPermissionsManager permissionsManager;

    protected PermissionDeniedBaseViewModel(
        IPermissionsManager permissionsManager)
    {
        this.permissionsManager = permissionsManager;

        OpenAppSettingsCommand = new SafeCommand(OpenAppSettings);
    }

    /// <summary>
    /// One instance, made through the new() constraint.
    /// </summary>
    public TPermission CurrentPermission { get; } = new();

    public ISafeCommand OpenAppSettingsCommand { get; }

    public abstract string PermissionTitleText { get; }

    public abstract string WhyWeNeedPermissionText { get; }

    protected override async void WillEnterForeground(
        object? sender,
        System.EventArgs eventArgs)
    {
        base.WillEnterForeground(sender, eventArgs);

        // Any status other than Granted leaves the page open until the next foreground return.
        if (await permissionsManager.CheckPermissionStatusAsync<
                TPermission>() ==
            PermissionStatus.Granted)
        {
            await NavigationManager.CloseAsync(this, true);
        }
    }

    private void OpenAppSettings() =>
        permissionsManager.OpenAppSettings();
}
