/*
 * Fetches and caches remote configuration, and checks the installed app version against a minimum
 * version for the platform. When the app version is below that minimum it shows an update dialog
 * and then opens the store page. The constructor subscribes to foreground and connectivity events.
 * While no minimum version has been read, each return to the foreground and each restored
 * connection runs the check again. Once the app is known to be unsupported, returning to the
 * foreground shows the prompt again. The remote base URL is copied to Preferences after each
 * successful fetch and used as the default before the next fetch.
 */
using System;
using System.Threading.Tasks;

using Assistant.Environment;
using Assistant.Extensions;
using Assistant.Providers.RemoteConfig;

using RENRILIO.Application;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Dialog;
using RENRILIO.Platform;
using RENRILIO.EventArgs;

using Microsoft.Maui.Storage;
using Assistant.Resources;
using RENRILIO.Extensions;
using Microsoft.Maui.Devices;

namespace Assistant.Managers;

public class AppManager : IAppManager
{
    private readonly IRemoteConfigProvider _remoteConfigProvider;
    private readonly RENRILIO.Platform.IDeviceInfo _deviceInfo;
    private readonly IDialog _dialog;
    private readonly IOnUiThreadRunner _onUiThreadRunner;
    private readonly IBackgroundService _backgroundService;
    private readonly IConnectivityService _connectivityService;

    /// <summary>
    /// True while the update dialog and the store redirect are in progress, so overlapping calls do
    /// not show a second dialog. It is cleared when the flow finishes or fails.
    /// </summary>
    private bool _isUpdateDialogShown;
    /// <summary>
    /// Result of the last fetch. A true value lets later non-forced calls return at once without
    /// touching the network.
    /// </summary>
    private bool isRemoteConfigActivated;

    /// <summary>
    /// Starts as true, so returning to the foreground before any check has finished never shows the
    /// update prompt.
    /// </summary>
    private bool _isVersionSupported = true;

    /// <summary>
    /// Stays true until a minimum version has been parsed and compared. While it is true, the event
    /// handlers re-run the full check.
    /// </summary>
    public bool ShouldCheckIsVersionSupported { get; private set; } = true;

    public AppManager(
        IRemoteConfigProvider remoteConfigProvider,
        RENRILIO.Platform.IDeviceInfo deviceInfo,
        IDialog dialog,
        IOnUiThreadRunner onUiThreadRunner,
        IBackgroundService backgroundService,
        IConnectivityService connectivityService)
    {
        _remoteConfigProvider = remoteConfigProvider;
        _deviceInfo = deviceInfo;
        _dialog = dialog;
        _onUiThreadRunner = onUiThreadRunner;
        _backgroundService = backgroundService;
        _connectivityService = connectivityService;

        SubscribeOnEvents();
    }

    public bool ShouldDisplayOnboarding =>
        _remoteConfigProvider.GetBoolean(AppEnvironment.Default.RemoteConfig.ShouldDisplayOnboarding);

    public string GetBaseUrlString()
    {
        return _remoteConfigProvider.GetString(AppEnvironment.Default.RemoteConfig.BaseUrlKey);
    }

    /// <summary>
    /// With forceFetch false and an earlier successful activation, returns true without fetching. A
    /// failed fetch leaves the flag false, so the next call retries even when it is not forced.
    /// </summary>
    public async Task<bool> FetchAndActivateRemoteConfigProviderAsync(bool forceFetch)
    {
        if (!forceFetch && isRemoteConfigActivated)
        {
            return isRemoteConfigActivated;
        }

        // Uses the base URL saved by the last successful fetch, or DefaultBaseUrl on the first
        // run.
        var baseUrl = Preferences.Get(AppEnvironment.Default.RemoteConfig.BaseUrlKey,
            AppEnvironment.Default.RemoteConfig.DefaultBaseUrl);

        var defaults = new System.Collections.Generic.Dictionary<string, object>
        {
            { AppEnvironment.Default.RemoteConfig.BaseUrlKey, baseUrl }
        };

        // Defaults are set before fetching, so GetString for the base URL key still returns the
        // saved URL if the fetch fails or has no value for that key.
        await _remoteConfigProvider.SetDefaultsAsync(defaults);

        isRemoteConfigActivated = await _remoteConfigProvider.FetchAndActivateAsync();

        if (!isRemoteConfigActivated)
        {
            return isRemoteConfigActivated;
        }

        // The activated value is saved to Preferences so it becomes the default on the next
        // launch.
        var actualBaseUrl = _remoteConfigProvider.GetString(AppEnvironment.Default.RemoteConfig.BaseUrlKey);
        Preferences.Set(AppEnvironment.Default.RemoteConfig.BaseUrlKey, actualBaseUrl);

        return isRemoteConfigActivated;
    }

    public async Task<bool> CheckIsVersionSupportedAsync()
    {
        // The result is stored for OnWillEnterForeground, which re-prompts only while this is
        // false.
        _isVersionSupported = await IsVersionSupportedAsync();

        if (_isVersionSupported)
        {
            return _isVersionSupported;
        }

        // Waits 750 ms before showing the update dialog.
        await Task.Delay(750);

        await NotifyAndRedirectToStoreAsync();

        return _isVersionSupported;
    }

    private Task<bool> IsVersionSupportedAsync()
    {
        bool ret;
        try
        {
            // Compares the platform string with DevicePlatform.Android.ToString(). Any other
            // platform reads the iOS key.
            var minVersionRemoteConfigKey = (_deviceInfo.Platform == DevicePlatform.Android.ToString())
                ? AppEnvironment.Default.RemoteConfig.AndroidMinVersion
                : AppEnvironment.Default.RemoteConfig.IosMinVersion;
            var minVersionString = _remoteConfigProvider.GetString(minVersionRemoteConfigKey);
            // Example: a minimum of "2.3.0" and an AppVersion of "2.2.9" gives false. An empty or
            // unparseable minimum counts as supported, and the check stays pending for the next
            // event.
            if (Version.TryParse(minVersionString, out var minVersion))
            {
                ret = Version.Parse(_deviceInfo.AppVersion) >= minVersion;
                ShouldCheckIsVersionSupported = false;
            }
            else
            {
                ret = true;
                ShouldCheckIsVersionSupported = true;
            }
        }
        catch (Exception e)
        {
            ShouldCheckIsVersionSupported = true;
            ret = true;
            e.Handle();
        }

        // The work is synchronous and is returned as a completed task.
        return Task.FromResult(ret);
    }

    private void SubscribeOnEvents()
    {
        _backgroundService.WillEnterForeground += OnWillEnterForeground;
        _connectivityService.InternetConnectionChanged += OnInternetConnectionChanged;
    }

    private void OnInternetConnectionChanged(object sender, InternetConnectionChangedEventArgs e)
    {
        // Acts only when the connection comes back and no minimum version has been read yet.
        if (!e.IsInternetConnected || !ShouldCheckIsVersionSupported)
        {
            return;
        }

        // Started with Task.Run and not awaited, so the event handler returns at once. Both steps
        // of the check catch their own exceptions.
        Task.Run(CheckIsVersionSupportedAsync);
    }

    private void OnWillEnterForeground(object sender, System.EventArgs e)
    {
        if (ShouldCheckIsVersionSupported)
        {
            Task.Run(CheckIsVersionSupportedAsync);

            return;
        }

        // Re-prompts only for a version already known to be unsupported, and only when no dialog
        // is open.
        if (_isVersionSupported ||
            _isUpdateDialogShown)
        {
            return;
        }

        Task.Run(NotifyAndRedirectToStoreAsync);
    }

    private async Task NotifyAndRedirectToStoreAsync()
    {
        try
        {
            if (_isUpdateDialogShown)
            {
                return;
            }

            _isUpdateDialogShown = true;

            await _dialog.ShowAsync(Strings.Ops, Strings.AppVersionOutDateText, "Ок");

            var appLink = _deviceInfo.Platform == DevicePlatform.Android.ToString()
                ? "https://play.google.com/store/apps/details?id=com.example.assistant"
                : "https://apps.apple.com/us/app/assistant/idAPP_STORE_ID";

            // The browser is opened through the UI-thread runner.
            await _onUiThreadRunner.RunAsync(() =>
                Microsoft.Maui.ApplicationModel.Browser.OpenAsync(appLink));

            // Clearing the flag after the store page opens lets the next return to the foreground
            // show the prompt again.
            _isUpdateDialogShown = false;
        }
        catch (Exception e)
        {
            _isUpdateDialogShown = false;
            e.Handle();
        }
    }
}
