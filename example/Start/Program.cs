// The host's part of starting the app, as Android does it, and no more: create the [Application] class, call its
// OnCreate, launch the MainLauncher activity, then hand the device's typed input to the running app.
// The app's Remote Config settings (its base URL, minimum version) come from settings.json beside this program,
// or from the file ASSISTANT_SETTINGS names.
using Android.Device;
using Android.Runtime;

if (Environment.GetEnvironmentVariable("ASSISTANT_SETTINGS") is null or "")
    Environment.SetEnvironmentVariable("ASSISTANT_SETTINGS", Path.Combine(AppContext.BaseDirectory, "settings.json"));

return Phone.Run(() =>
{
    var application = new Assistant.Droid.Application(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
    application.OnCreate();
    Phone.LaunchMain();
});
