// Stand-in for the Android platform (Mono.Android): Android.Content (Context, Intent), Content.Res (resources read from the
// app's res/ folder), Content.PM, Android.Net.Uri, Android.Provider.
using System.Xml.Linq;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string CameraService = "camera";
        public const string NotificationService = "notification";
        public const string LayoutInflaterService = "layout_inflater";
        public const string ConnectivityService = "connectivity";

        protected Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Resources Resources => Resources.Current;
        public virtual Context ApplicationContext => Application.Context;
        public virtual string PackageName => Application.PackageNameValue;
        public virtual PM.PackageManager PackageManager => PM.PackageManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual Resources.Theme Theme => Resources.NewTheme();
        /// <summary>
        /// The override configuration is ignored and the same context is returned, unlike Android,
        /// which returns a new context with that configuration applied.
        /// </summary>
        public virtual Context CreateConfigurationContext(Res.Configuration overrideConfiguration) => this;

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public Java.Lang.ICharSequence GetText(int resId) => new Java.Lang.String(Resources.GetString(resId));
        public Color GetColor(int resId) => Resources.GetColor(resId, null);
        public Drawable GetDrawable(int resId) => Resources.GetDrawable(resId, null);

        public virtual Java.Lang.Object GetSystemService(string name) => SystemServices.Get(this, name);
        public virtual PM.Permission CheckSelfPermission(string permission) => PM.PackageManager.Instance.CheckPermission(permission);
        public virtual void StartActivity(Intent intent) => ActivityThread.StartActivity(this, intent, null, -1);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public Res.TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new(set, attrs);
        /// <summary>
        /// The default style attribute and default style resource are ignored in this stub, unlike
        /// Android, which uses them to fill attributes the set does not give.
        /// </summary>
        public Res.TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new(set, attrs);
        public Res.TypedArray ObtainStyledAttributes(int[] attrs) => new(null, attrs);
        /// <summary>
        /// The style resource id is ignored in this stub, unlike Android, which reads the
        /// attributes from that style.
        /// </summary>
        public Res.TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new(null, attrs);
    }

    public class ContextWrapper : Context
    {
        Context _base;
        public ContextWrapper(Context @base) { _base = @base; }
        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected virtual void AttachBaseContext(Context @base) { _base = @base; }
        internal void AttachBase(Context @base) { if (_base == null) AttachBaseContext(@base); }
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new();
    }

    public interface ISharedPreferences : IJavaObject
    {
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>Shared preferences kept as a JSON file in the app's data folder.</summary>
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        static readonly Dictionary<string, SharedPreferences> Open_ = new();
        readonly string _path;
        readonly Dictionary<string, string> _values;

        SharedPreferences(string name)
        {
            _path = System.IO.Path.Combine(Application.DataDirectory, "shared_prefs", name + ".json");
            _values = File.Exists(_path)
                ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_path)) ?? new()
                : new();
        }

        public static SharedPreferences Open(string name)
        {
            lock (Open_) return Open_.TryGetValue(name, out var p) ? p : Open_[name] = new SharedPreferences(name);
        }

        public string GetString(string key, string defValue) { lock (_values) return _values.TryGetValue(key, out var v) ? v : defValue; }
        public bool GetBoolean(string key, bool defValue) => bool.TryParse(GetString(key, null), out var b) ? b : defValue;
        public int GetInt(string key, int defValue) => int.TryParse(GetString(key, null), out var i) ? i : defValue;
        public bool Contains(string key) { lock (_values) return _values.ContainsKey(key); }
        /// <summary>
        /// The editor is the preferences object itself, so each Put, Remove or Clear shows up in
        /// reads at once, unlike Android, where editor changes stay hidden until Commit or Apply.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;
        public ISharedPreferencesEditor PutString(string key, string value) { lock (_values) _values[key] = value; return this; }
        public ISharedPreferencesEditor PutBoolean(string key, bool value) => PutString(key, value.ToString());
        public ISharedPreferencesEditor PutInt(string key, int value) => PutString(key, value.ToString());
        public ISharedPreferencesEditor Remove(string key) { lock (_values) _values.Remove(key); return this; }
        public ISharedPreferencesEditor Clear() { lock (_values) _values.Clear(); return this; }

        public bool Commit()
        {
            lock (_values)
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_path)!);
                File.WriteAllText(_path, System.Text.Json.JsonSerializer.Serialize(_values));
            }
            return true;
        }

        /// <summary>
        /// Apply writes the file before returning in this stub, unlike Android, which writes to
        /// disk in the background.
        /// </summary>
        public void Apply() => Commit();
    }

    static class SystemServices
    {
        static readonly Dictionary<string, Java.Lang.Object> Services = new();

        public static Java.Lang.Object Get(Context context, string name)
        {
            lock (Services)
            {
                if (Services.TryGetValue(name, out var s)) return s;
                s = name switch
                {
                    Context.InputMethodService => new Views.InputMethods.InputMethodManager(),
                    Context.CameraService => new Hardware.Camera2.CameraManager(),
                    Context.NotificationService => new NotificationManager(),
                    Context.LayoutInflaterService => null,
                    _ => null
                };
                if (name == Context.LayoutInflaterService) return Views.LayoutInflater.From(context);
                if (s != null) Services[name] = s;
                return s;
            }
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x04000000, NewTask = 0x10000000, ClearTask = 0x00008000, SingleTop = 0x20000000, NoHistory = 0x40000000,
        BroughtToFront = 0x00400000, ReorderToFront = 0x00020000, NoAnimation = 0x00010000, MultipleTask = 0x08000000,
        ClearWhenTaskReset = 0x00080000, ExcludeFromRecents = 0x00800000, GrantReadUriPermission = 1
    }

    public enum IntentUriType { None = 0, Scheme = 1, AndroidAppScheme = 2 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        Bundle _extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; Component = other.Component; Flags = other.Flags;
            if (other._extras != null) _extras = new Bundle(other._extras);
        }

        public string Action { get; set; }
        public Net.Uri Data { get; set; }
        public string Scheme => Data?.Scheme;
        public Type Component { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras => _extras;
        public string Type { get; set; }
        internal List<string> Categories { get; } = new();

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetClass(Context context, Type type) { Component = type; return this; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }

        Bundle EnsureExtras() => _extras ??= new Bundle();
        public Intent PutExtra(string name, string value) { EnsureExtras().PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { EnsureExtras().PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { EnsureExtras().PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { EnsureExtras().PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { EnsureExtras().PutDouble(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { EnsureExtras().PutBundle(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { EnsureExtras().PutStringArray(name, value); return this; }
        public string GetStringExtra(string name) => _extras?.GetString(name);

        /// <summary>
        /// The target intent itself is returned and the title is ignored, unlike Android, which
        /// wraps the target in a new chooser intent.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => target;
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => target;

        /// <summary>
        /// The flags argument is ignored, and only the scheme is read from the fragment, unlike
        /// Android, which also takes the action, package, component and extras from an intent: URI.
        /// </summary>
        public static Intent ParseUri(string uri, IntentUriType flags)
        {
            if (uri.StartsWith("intent:", StringComparison.Ordinal))
            {
                // intent://host/path#Intent;scheme=https;package=...;end
                var hash = uri.IndexOf("#Intent;", StringComparison.Ordinal);
                var body = hash < 0 ? uri.Substring(7) : uri.Substring(7, hash - 7);
                var scheme = "https";
                if (hash >= 0)
                    foreach (var part in uri.Substring(hash + 8).Split(';'))
                        if (part.StartsWith("scheme=", StringComparison.Ordinal)) scheme = part.Substring(7);
                return new Intent(ActionView, Net.Uri.Parse(scheme + ":" + body));
            }
            return new Intent(ActionView, Net.Uri.Parse(uri));
        }

        public override string ToString() => $"Intent {{ act={Action} dat={Data} cmp={Component?.FullName} flg=0x{(int)Flags:x} {(Extras == null ? "" : "(has extras)")} }}";
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnCancelListener : IJavaObject { void OnCancel(IDialogInterface dialog); }
    public interface IDialogInterfaceOnDismissListener : IJavaObject { void OnDismiss(IDialogInterface dialog); }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class IntentFilter : Java.Lang.Object
    {
        /// <summary>
        /// The action is dropped in this stub, unlike Android, where the filter keeps the actions
        /// it is built with.
        /// </summary>
        public IntentFilter(string action) { }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6, SensorPortrait = 7, FullSensor = 10, Locked = 14 }
    public enum Permission { Denied = -1, Granted = 0 }
    [Flags]
    public enum ConfigChanges { Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, Density = 4096, LayoutDirection = 8192, FontScale = 1073741824 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public long LongVersionCode { get; set; }
        public int VersionCode { get; set; }
    }

    public class FeatureInfo : Java.Lang.Object
    {
        public FeatureInfo(string name) { Name = name; }
        public string Name { get; }
    }

    [Flags]
    public enum PackageInfoFlags { None = 0, MetaData = 128 }

    /// <summary>Permissions: the phone grants what the app asks for unless ASSISTANT_DENY_PERMISSIONS names it.</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new();
        internal static readonly HashSet<string> Denied = new((Environment.GetEnvironmentVariable("ASSISTANT_DENY_PERMISSIONS") ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
        internal static readonly HashSet<string> Granted = new();

        internal Permission CheckPermission(string permission)
        {
            lock (Granted) return Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }

        internal static Permission Request(string permission)
        {
            if (Denied.Contains(permission) || Denied.Contains(permission.Split('.').Last())) return Permission.Denied;
            lock (Granted) Granted.Add(permission);
            return Permission.Granted;
        }

        /// <summary>
        /// Any package name gets this app's version data, unlike Android, which throws
        /// NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new()
        {
            PackageName = packageName, VersionName = Application.VersionName, VersionCode = Application.VersionCode, LongVersionCode = Application.VersionCode
        };

        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
        /// <summary>
        /// Features come from the fixed list below, unlike Android, which reports the device's real
        /// hardware.
        /// </summary>
        public bool HasSystemFeature(string name) => Features.Any(f => f.Name == name);
        public FeatureInfo[] GetSystemAvailableFeatures() => Features.ToArray();

        /// <summary>The phone's hardware: a back camera with flash, GPS, touch screen.</summary>
        static readonly FeatureInfo[] Features =
        {
            new("android.hardware.camera"), new("android.hardware.camera.autofocus"), new("android.hardware.camera.flash"),
            new("android.hardware.location"), new("android.hardware.location.gps"), new("android.hardware.touchscreen"), new("android.hardware.wifi")
        };
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;
        readonly System.Uri _uri;

        Uri(string text)
        {
            _text = text;
            System.Uri.TryCreate(text, UriKind.Absolute, out _uri);
        }

        public static Uri Parse(string uriString) => uriString == null ? null : new Uri(uriString);
        public string Scheme => _uri?.Scheme ?? (_text.Contains(':') ? _text[.._text.IndexOf(':')] : null);
        public string Host => _uri?.Host;
        public string Path => _uri != null ? System.Uri.UnescapeDataString(_uri.AbsolutePath) : _text;
        public string Query => _uri?.Query.TrimStart('?');
        public string Fragment => _uri?.Fragment.TrimStart('#');
        public override string ToString() => _text;
        public override bool Equals(object obj) => obj is Uri u && u._text == _text;
        public override int GetHashCode() => _text.GetHashCode();
    }
}

namespace Android.Net.Http
{
    // Imported by the app's web view client; nothing of it is called.
    internal static class NamespaceMarker { }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";

        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The phone's ANDROID_ID is a fixed per-install value kept in the data folder.</summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                // Any setting other than android_id gives null in this stub, unlike Android, which
                // returns the stored value of the named setting.
                if (name != AndroidId) return null;
                var path = System.IO.Path.Combine(Application.DataDirectory, "android_id");
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(Application.DataDirectory);
                    File.WriteAllText(path, Convert.ToHexString(Guid.NewGuid().ToByteArray()).ToLowerInvariant()[..16]);
                }
                return File.ReadAllText(path).Trim();
            }
        }
    }
}
