// Stand-in for Microsoft.Maui.Essentials (Microsoft.Maui.ApplicationModel): MainThread, AppInfo, VersionTracking,
// Browser and the feature exceptions, plus DeviceRequests: the record of what the app asked the device to do
// (open a link, dial, vibrate, copy text, show its settings, grant a permission) that the device screen shows.
using System.Reflection;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.ApplicationModel;

/// <summary>One thing the app asked of the device: Kind ("browser", "dial", "vibrate", ...) and its value.</summary>
public sealed record DeviceRequest(string Kind, string? Value);

public static class DeviceRequests
{
    private static readonly List<DeviceRequest> log = new();

    /// <summary>Raised on the asking thread for each request; the device screen shows it.</summary>
    public static event EventHandler<DeviceRequest>? Made;

    /// <summary>Every request made since the start, oldest first.</summary>
    public static IReadOnlyList<DeviceRequest> Log
    {
        get
        {
            lock (log)
                return log.ToArray();
        }
    }

    internal static void Record(string kind, string? value)
    {
        var request = new DeviceRequest(kind, value);
        lock (log)
            log.Add(request);
        Made?.Invoke(null, request);
    }
}

/// <summary>Runs code on the app's UI loop: the host sets <see cref="UiContext"/> from its UI thread; until then code runs inline.</summary>
public static class MainThread
{
    private static SynchronizationContext? uiContext;
    private static int uiThreadId;

    /// <summary>The UI loop's context. Set it from the UI thread: that thread becomes the main thread.</summary>
    public static SynchronizationContext? UiContext
    {
        get => uiContext;
        set
        {
            uiThreadId = Environment.CurrentManagedThreadId;
            uiContext = value;
        }
    }

    public static bool IsMainThread =>
        uiContext is null
        || Environment.CurrentManagedThreadId == uiThreadId
        || SynchronizationContext.Current == uiContext;

    public static void BeginInvokeOnMainThread(Action action)
    {
        var context = uiContext;
        if (context is null || IsMainThread)
            action();
        else
            context.Post(_ => action(), null);
    }

    public static Task InvokeOnMainThreadAsync(Action action) =>
        InvokeOnMainThreadAsync(() =>
        {
            action();
            return true;
        });

    public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
    {
        var context = uiContext;
        if (context is null || IsMainThread)
        {
            try
            {
                return Task.FromResult(func());
            }
            catch (Exception exception)
            {
                return Task.FromException<T>(exception);
            }
        }

        var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        context.Post(_ =>
        {
            try
            {
                completion.SetResult(func());
            }
            catch (Exception exception)
            {
                completion.SetException(exception);
            }
        }, null);
        return completion.Task;
    }
}

public static class AppInfo
{
    public static AppInfoImplementation Current { get; } = new();
}

public sealed class AppInfoImplementation
{
    private static readonly Version entryVersion = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0, 0, 0);

    /// <summary>The app's version name; the host may set it (e.g. from the manifest), else the entry assembly's.</summary>
    public string VersionString { get; set; } =
        $"{entryVersion.Major}.{entryVersion.Minor}.{Math.Max(entryVersion.Build, 0)}";

    /// <summary>The app's build number; the host may set it, else the entry assembly's revision.</summary>
    public string BuildString { get; set; } = Math.Max(entryVersion.Revision, 0).ToString();

    public void ShowSettingsUI() => DeviceRequests.Record("settings", "app");
}

/// <summary>Keeps the versions and builds the app has run as (in the preferences' own file), and the current ones.</summary>
public static class VersionTracking
{
    private const string VersionsKey = "VersionTracking.Versions";
    private const string BuildsKey = "VersionTracking.Builds";
    private static readonly KeyValueFile store = new("versiontracking.json", ownerOnly: false);

    public static string CurrentVersion => AppInfo.Current.VersionString;

    public static string CurrentBuild => AppInfo.Current.BuildString;

    public static void Track()
    {
        Append(VersionsKey, CurrentVersion);
        Append(BuildsKey, CurrentBuild);
    }

    private static void Append(string key, string value)
    {
        var seen = store.TryGet(key, out var list) ? list.Split('|', StringSplitOptions.RemoveEmptyEntries).ToList() : new List<string>();
        if (seen.Contains(value))
            return;
        seen.Add(value);
        store.Set(key, string.Join('|', seen));
    }
}

public enum BrowserLaunchMode
{
    SystemPreferred,
    External,
}

[Flags]
public enum BrowserLaunchFlags
{
    None = 0,
    PresentAsFormSheet = 1,
}

public class BrowserLaunchOptions
{
    public BrowserLaunchMode LaunchMode { get; set; }

    public BrowserLaunchFlags Flags { get; set; }
}

/// <summary>Opens links: each one is recorded in <see cref="DeviceRequests"/> (kind "browser") for the device screen.</summary>
public static class Browser
{
    public static Task<bool> OpenAsync(string uri) => OpenAsync(uri, new BrowserLaunchOptions());

    public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode) =>
        OpenAsync(uri, new BrowserLaunchOptions { LaunchMode = launchMode });

    public static Task<bool> OpenAsync(string uri, BrowserLaunchOptions options)
    {
        var address = new Uri(uri);
        DeviceRequests.Record("browser", address.OriginalString);
        return Task.FromResult(true);
    }
}

public class FeatureNotSupportedException : NotSupportedException
{
    public FeatureNotSupportedException(string message) : base(message)
    {
    }
}

public class FeatureNotEnabledException : InvalidOperationException
{
    public FeatureNotEnabledException(string message) : base(message)
    {
    }
}
