// Stand-in for Google Play Services (Xamarin.GooglePlayServices.Tasks/Base/Location), ML Kit barcode scanning
// (Xamarin.Google.MLKit.*) and Firebase (Xamarin.Firebase.Common/Messaging/Config). The barcode scanner reads the code
// that the camera frame carries; Remote Config reads its values from the settings file (ASSISTANT_SETTINGS, or
// settings.json in the app's data folder); the messaging token is a per-install value.
using System.Runtime.CompilerServices;
using System.Text.Json;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;

namespace Android.Gms.Tasks
{
    public interface IOnCompleteListener : IJavaObject { void OnComplete(Task task); }
    public interface IOnSuccessListener : IJavaObject { void OnSuccess(Java.Lang.Object result); }
    public interface IOnFailureListener : IJavaObject { void OnFailure(Java.Lang.Exception e); }

    /// <summary>A Play Services task: completes once; listeners run on the UI loop.</summary>
    public abstract class Task : Java.Lang.Object
    {
        protected Task() { }
        protected Task(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract bool IsComplete { get; }
        public abstract bool IsSuccessful { get; }
        public abstract bool IsCanceled { get; }
        public abstract Java.Lang.Object Result { get; }
        public abstract Java.Lang.Exception Exception { get; }
        public abstract Task AddOnCompleteListener(IOnCompleteListener listener);
        public abstract Task AddOnSuccessListener(IOnSuccessListener listener);
        public abstract Task AddOnFailureListener(IOnFailureListener listener);
    }

    public class TaskCompletionSource : Java.Lang.Object
    {
        readonly CompletedTask _task = new();
        public Task Task => _task;
        /// <summary>
        /// Completing a task a second time is silently ignored here. In Play Services, setResult
        /// and setException throw an IllegalStateException on an already completed task, and only
        /// the Try methods report that case by returning false.
        /// </summary>
        public void SetResult(Java.Lang.Object result) => _task.Complete(result, null);
        public void SetException(Java.Lang.Exception e) => _task.Complete(null, e);
        public bool TrySetResult(Java.Lang.Object result) => _task.Complete(result, null);
        public bool TrySetException(Java.Lang.Exception e) => _task.Complete(null, e);

        sealed class CompletedTask : Task
        {
            readonly List<Action> _pending = new();
            bool _done;
            Java.Lang.Object _result;
            Java.Lang.Exception _error;

            internal bool Complete(Java.Lang.Object result, Java.Lang.Exception error)
            {
                Action[] run;
                lock (_pending)
                {
                    if (_done) return false;
                    _done = true; _result = result; _error = error;
                    run = _pending.ToArray();
                    _pending.Clear();
                }
                foreach (var a in run) Looper.MainLooper.Post(a);
                return true;
            }

            Task When(Action action)
            {
                lock (_pending)
                {
                    if (!_done) { _pending.Add(action); return this; }
                }
                Looper.MainLooper.Post(action);
                return this;
            }

            public override bool IsComplete { get { lock (_pending) return _done; } }
            public override bool IsSuccessful { get { lock (_pending) return _done && _error == null; } }
            /// <summary>
            /// Always false in this stub. A library task can end canceled, for example through a
            /// CancellationToken.
            /// </summary>
            public override bool IsCanceled => false;
            /// <summary>
            /// Before completion this gives null. The library's getResult throws an
            /// IllegalStateException for a task that is not yet complete.
            /// </summary>
            public override Java.Lang.Object Result => _error != null ? throw new RuntimeExecutionException(_error) : _result;
            public override Java.Lang.Exception Exception => _error;
            public override Task AddOnCompleteListener(IOnCompleteListener listener) => When(() => listener.OnComplete(this));
            public override Task AddOnSuccessListener(IOnSuccessListener listener) => When(() => { if (_error == null) listener.OnSuccess(_result); });
            public override Task AddOnFailureListener(IOnFailureListener listener) => When(() => { if (_error != null) listener.OnFailure(_error); });
        }
    }

    public class RuntimeExecutionException : Java.Lang.RuntimeException
    {
        public RuntimeExecutionException(Java.Lang.Exception cause) : base(cause?.Message) { Cause = cause; }
        public Java.Lang.Exception Cause { get; }
    }

    public static class Tasks
    {
        public static Task ForResult(Java.Lang.Object result) { var s = new TaskCompletionSource(); s.SetResult(result); return s.Task; }
        public static Task ForException(Java.Lang.Exception e) { var s = new TaskCompletionSource(); s.SetException(e); return s.Task; }
    }
}

namespace Android.Gms.Extensions
{
    using Android.Gms.Tasks;

    /// <summary>await on a Play Services task.</summary>
    public static class TasksExtensions
    {
        public static TaskAwaiter<Java.Lang.Object> GetAwaiter(this Task task) => task.AsAsync<Java.Lang.Object>().GetAwaiter();

        public static System.Threading.Tasks.Task<TResult> AsAsync<TResult>(this Task task) where TResult : class
        {
            var tcs = new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            task.AddOnCompleteListener(new Listener(t =>
            {
                if (t.IsSuccessful) tcs.TrySetResult(t.Result as TResult);
                else if (t.IsCanceled) tcs.TrySetCanceled();
                else tcs.TrySetException(t.Exception ?? new Java.Lang.Exception("Task failed"));
            }));
            return tcs.Task;
        }

        public static System.Threading.Tasks.Task AsAsync(this Task task) => task.AsAsync<Java.Lang.Object>();

        sealed class Listener : Java.Lang.Object, IOnCompleteListener
        {
            readonly Action<Task> _action;
            public Listener(Action<Task> action) { _action = action; }
            public void OnComplete(Task task) => _action(task);
        }
    }
}

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0, ServiceMissing = 1, ServiceVersionUpdateRequired = 2, ServiceDisabled = 3;
    }

    /// <summary>Play Services are present on this phone.</summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        static readonly GoogleApiAvailability Inst = new();
        public static GoogleApiAvailability Instance => Inst;
        /// <summary>
        /// Always reports Success and ignores the context. The library checks whether Play Services
        /// are installed, enabled and recent enough on the device.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
        public bool IsUserResolvableError(int errorCode) => errorCode != ConnectionResult.Success;
        public string GetErrorString(int errorCode) => errorCode switch { 0 => "SUCCESS", 1 => "SERVICE_MISSING", 2 => "SERVICE_VERSION_UPDATE_REQUIRED", 3 => "SERVICE_DISABLED", _ => "UNKNOWN_ERROR_CODE(" + errorCode + ")" };
    }
}

namespace Android.Gms.Common.Apis
{
    public interface IOptionalModuleApi : IJavaObject { }

    public class ApiException : Java.Lang.Exception
    {
        public ApiException(Statuses status) : base(status?.StatusMessage) { Status = status; }
        public Statuses Status { get; }
        public int StatusCode => Status?.StatusCode ?? 0;
    }

    public class Statuses : Java.Lang.Object
    {
        public Statuses(int statusCode, string message) { StatusCode = statusCode; StatusMessage = message; }
        public int StatusCode { get; }
        public string StatusMessage { get; }
    }

    /// <summary>An error the user can resolve in a system dialog (here: the phone's location setting, answered as "turn on").</summary>
    public class ResolvableApiException : ApiException
    {
        public ResolvableApiException(Statuses status) : base(status) { }

        /// <summary>
        /// No system dialog appears here. The setting is switched on at once, and the activity gets
        /// Result.Ok with null data on a later main-loop turn. The library shows a dialog, where
        /// the user may decline.
        /// </summary>
        public void StartResolutionForResult(Activity activity, int requestCode)
        {
            Location.LocationSettings.Enabled = true;
            Looper.MainLooper.Post(() => activity.PerformActivityResult(requestCode, Result.Ok, null));
        }
    }
}

namespace Android.Gms.Location
{
    using Android.Gms.Common.Apis;

    public class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100, PriorityBalancedPowerAccuracy = 102, PriorityLowPower = 104, PriorityNoPower = 105;
        public static LocationRequest Create() => new();
        public int Priority { get; private set; } = PriorityBalancedPowerAccuracy;
        public LocationRequest SetPriority(int priority) { Priority = priority; return this; }
    }

    public class LocationSettingsRequest : Java.Lang.Object
    {
        internal readonly List<LocationRequest> Requests = new();

        public class Builder : Java.Lang.Object
        {
            readonly LocationSettingsRequest _r = new();
            public Builder AddLocationRequest(LocationRequest request) { _r.Requests.Add(request); return this; }
            public LocationSettingsRequest Build() => _r;
        }
    }

    public class LocationSettingsStates : Java.Lang.Object
    {
        public bool IsLocationUsable { get; internal init; }
        public bool IsGpsUsable { get; internal init; }
        public bool IsNetworkLocationUsable { get; internal init; }
    }

    public class LocationSettingsResponse : Java.Lang.Object
    {
        public LocationSettingsStates LocationSettingsStates { get; internal init; }
    }

    /// <summary>The phone's location setting: on unless ASSISTANT_LOCATION_OFF is set (then the app asks to turn it on).</summary>
    internal static class LocationSettings
    {
        public static bool Enabled = Environment.GetEnvironmentVariable("ASSISTANT_LOCATION_OFF") is null or "" or "0";
    }

    public class SettingsClient : Java.Lang.Object
    {
        /// <summary>
        /// The request and its priorities are ignored, and the answer depends only on
        /// LocationSettings.Enabled. The library checks the requested settings against the device.
        /// </summary>
        public System.Threading.Tasks.Task<LocationSettingsResponse> CheckLocationSettingsAsync(LocationSettingsRequest request) =>
            LocationSettings.Enabled
                ? System.Threading.Tasks.Task.FromResult(Response())
                : System.Threading.Tasks.Task.FromException<LocationSettingsResponse>(new ResolvableApiException(new Statuses(6, "RESOLUTION_REQUIRED")));

        static LocationSettingsResponse Response() => new() { LocationSettingsStates = new LocationSettingsStates { IsLocationUsable = true, IsGpsUsable = true, IsNetworkLocationUsable = true } };
    }

    public static class LocationServices
    {
        public static SettingsClient GetSettingsClient(Context context) => new();
        public static SettingsClient GetSettingsClient(Activity activity) => new();
    }
}

namespace Xamarin.Google.Android.Odml.Image
{
    public class MlImage : Java.Lang.Object { }
}

namespace Xamarin.Google.MLKit.Vision.Common
{
    public class InputImage : Java.Lang.Object
    {
        InputImage(global::Android.Media.Image image, int rotation) { MediaImage = image; RotationDegrees = rotation; }
        public global::Android.Media.Image MediaImage { get; }
        public int RotationDegrees { get; }
    }
}

namespace Xamarin.Google.MLKit.Vision.Interfaces
{
    public interface IDetector : IJavaObject, IDisposable, Java.IO.ICloseable
    {
        global::Android.Gms.Tasks.Task Process(global::Android.Media.Image image, int rotationDegrees);
        int DetectorType { get; }
    }
}

namespace Xamarin.Google.MLKit.Vision.Barcode.Common
{
    /// <summary>A detected barcode.</summary>
    public class Barcode : Java.Lang.Object
    {
        public const int FormatUnknown = -1, FormatAllFormats = 0, FormatCode128 = 1, FormatCode39 = 2, FormatCode93 = 4, FormatCodabar = 8,
            FormatDataMatrix = 16, FormatEan13 = 32, FormatEan8 = 64, FormatItf = 128, FormatQrCode = 256, FormatUpcA = 512, FormatUpcE = 1024,
            FormatPdf417 = 2048, FormatAztec = 4096;
        public const int TypeUnknown = 0, TypeText = 7, TypeUrl = 8, TypeProduct = 5;

        public Barcode(string rawValue, int format, Rect boundingBox)
        {
            RawValue = rawValue;
            DisplayValue = rawValue;
            Format = format;
            BoundingBox = boundingBox;
            // Only the URL, product and text types are ever chosen here, from a prefix test and
            // the format. ML Kit parses the payload and can also report contact, email, phone,
            // Wi-Fi, geo and other types. DisplayValue above is the raw text unchanged, where ML
            // Kit may format it.
            ValueType = rawValue.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? TypeUrl : format is FormatEan13 or FormatEan8 ? TypeProduct : TypeText;
        }

        public string RawValue { get; }
        public string DisplayValue { get; }
        public int Format { get; }
        public int ValueType { get; }
        public Rect BoundingBox { get; }

        /// <summary>The format a printed code would have: EAN-13/EAN-8 for 13/8 digits, QR for links, else Code 128.</summary>
        internal static int Guess(string code) =>
            code.All(char.IsDigit) && code.Length == 13 ? FormatEan13 :
            code.All(char.IsDigit) && code.Length == 8 ? FormatEan8 :
            code.Contains("://") || code.Any(c => c > 127) ? FormatQrCode : FormatCode128;
    }
}

namespace Xamarin.Google.MLKit.Vision.BarCode
{
    using Xamarin.Google.MLKit.Vision.Barcode.Common;

    public class BarcodeScannerOptions : Java.Lang.Object
    {
        internal int[] Formats = { Barcode.FormatAllFormats };
        internal Java.Lang.Object ZoomOptions;

        public class Builder : Java.Lang.Object
        {
            readonly BarcodeScannerOptions _o = new();
            public Builder SetBarcodeFormats(int format, params int[] moreFormats) { _o.Formats = new[] { format }.Concat(moreFormats ?? Array.Empty<int>()).ToArray(); return this; }
            public Builder SetZoomSuggestionOptions(Java.Lang.Object zoomSuggestionOptions) { _o.ZoomOptions = zoomSuggestionOptions; return this; }
            public BarcodeScannerOptions Build() => _o;
        }
    }

    /// <summary>
    /// ML Kit's ZoomSuggestionOptions.Builder (its Java code; the app's generated binding calls it): it keeps the zoom
    /// callback and the largest zoom ratio; setMaxSupportedZoomRatio answers the builder, build() new options with both.
    /// </summary>
    public sealed unsafe class ZoomSuggestionOptionsBuilderCode : Java.Interop.JavaCode
    {
        internal sealed class Values { public IntPtr ZoomCallback; public float MaxSupportedZoomRatio; }

        internal static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, Values> Of = new();

        public override void Construct(string constructorSignature, Java.Interop.IJavaPeerable self, Java.Interop.JniArgumentValue* parameters) =>
            Of.GetOrCreateValue(self).ZoomCallback = parameters[0].AsHandle;

        public override IntPtr Invoke(string encodedMember, Java.Interop.IJavaPeerable self, Java.Interop.JniArgumentValue* parameters)
        {
            var values = Of.GetOrCreateValue(self);
            if (encodedMember.StartsWith("setMaxSupportedZoomRatio."))
            {
                values.MaxSupportedZoomRatio = parameters[0].AsSingle;
                return ((Java.Lang.Object)self).Handle;
            }
            if (!encodedMember.StartsWith("build.")) return IntPtr.Zero;
            var options = NewPeer(self, "com/google/mlkit/vision/barcode/ZoomSuggestionOptions");
            Of.AddOrUpdate(options, new Values { ZoomCallback = values.ZoomCallback, MaxSupportedZoomRatio = values.MaxSupportedZoomRatio });
            return options.Handle;
        }
    }

    public static class BarcodeScanning
    {
        internal static int ReadCount;

        /// <summary>A barcode scanner (the project's IBarcodeScanner) for the options' formats.</summary>
        public static dynamic GetClient(BarcodeScannerOptions options) => JavaInterfaceProxy.Create("Xamarin.Google.MLKit.Vision.BarCode.IBarcodeScanner", new IBarcodeScannerInvoker(options ?? new BarcodeScannerOptions()));
        public static dynamic GetClient() => GetClient(new BarcodeScannerOptions());
    }

    /// <summary>The scanner behind the app's IBarcodeScanner: reads the code a frame shows, if its format is one it looks for.</summary>
    public sealed class IBarcodeScannerInvoker : Java.Lang.Object
    {
            readonly BarcodeScannerOptions _options;
            internal IBarcodeScannerInvoker(BarcodeScannerOptions options) { _options = options; }
            public bool Closed { get; private set; }
            public int DetectorType => 1;

            public global::Android.Gms.Tasks.Task Process(global::Android.Media.Image image, int rotationDegrees)
            {
                var source = new global::Android.Gms.Tasks.TaskCompletionSource();
                var found = new Java.Util.ArrayList();
                var code = image?.Content;
                if (!Closed && !string.IsNullOrEmpty(code))
                {
                    var format = PickFormat(code);
                    if (format != Barcode.FormatUnknown)
                    {
                        // The box is a fixed central rectangle, not where the code lies: from a
                        // quarter to three quarters of the width and a third to two thirds of the
                        // height. A 640×480 frame gives (160, 160, 480, 320).
                        found.Add(new Barcode(code, format, new Rect(image.Width / 4, image.Height / 3, image.Width * 3 / 4, image.Height * 2 / 3)));
                        Interlocked.Increment(ref BarcodeScanning.ReadCount);
                    }
                }
                source.SetResult(found);
                return source.Task;
            }

            public global::Android.Gms.Tasks.Task Process(Xamarin.Google.MLKit.Vision.Common.InputImage image) => Process(image?.MediaImage, image?.RotationDegrees ?? 0);
            public global::Android.Gms.Tasks.Task Process(Java.Lang.Object image) => Process(image as Xamarin.Google.MLKit.Vision.Common.InputImage);

            int PickFormat(string code)
            {
                var wanted = _options.Formats;
                if (wanted.Contains(Barcode.FormatAllFormats)) return Barcode.Guess(code);
                foreach (var candidate in new[] { Barcode.Guess(code), Barcode.FormatCode128, Barcode.FormatQrCode, Barcode.FormatDataMatrix })
                    if (wanted.Contains(candidate)) return candidate;
                return Barcode.FormatUnknown;
            }

            public void Close() => Closed = true;
    }
}

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        static FirebaseApp _instance;
        public static FirebaseApp Instance => _instance ?? throw new Java.Lang.IllegalStateException("Default FirebaseApp is not initialized in this process. Make sure to call FirebaseApp.initializeApp(Context) first.");
        public static FirebaseApp InitializeApp(Context context) => _instance ??= new FirebaseApp();
        public string Name => "[DEFAULT]";
    }
}

namespace Firebase.Messaging
{
    /// <summary>Cloud messaging: the registration token is a per-install value kept in the data folder.</summary>
    public class FirebaseMessaging : Java.Lang.Object
    {
        static readonly FirebaseMessaging Inst = new();
        public static FirebaseMessaging Instance { get { _ = FirebaseApp.Instance; return Inst; } }

        public global::Android.Gms.Tasks.Task GetToken()
        {
            var path = System.IO.Path.Combine(Application.DataDirectory, "fcm_token");
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Application.DataDirectory);
                File.WriteAllText(path, Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_') + ":APA91b" + Guid.NewGuid().ToString("N"));
            }
            return global::Android.Gms.Tasks.Tasks.ForResult(new Java.Lang.String(File.ReadAllText(path).Trim()));
        }

        public global::Android.Gms.Tasks.Task DeleteToken()
        {
            var path = System.IO.Path.Combine(Application.DataDirectory, "fcm_token");
            if (File.Exists(path)) File.Delete(path);
            return global::Android.Gms.Tasks.Tasks.ForResult(null);
        }
    }
}

namespace Firebase.RemoteConfig
{
    public class FirebaseRemoteConfigSettings : Java.Lang.Object
    {
        public long MinimumFetchIntervalInSeconds { get; private set; } = 43200;

        public class Builder : Java.Lang.Object
        {
            readonly FirebaseRemoteConfigSettings _s = new();
            public Builder SetMinimumFetchIntervalInSeconds(long duration) { _s.MinimumFetchIntervalInSeconds = duration; return this; }
            public FirebaseRemoteConfigSettings Build() => _s;
        }
    }

    /// <summary>
    /// Remote Config: fetched values come from the settings file (ASSISTANT_SETTINGS, else settings.json in the data
    /// folder): a JSON object of key to string/bool/number. Active values are the last fetched, else the defaults.
    /// </summary>
    public class FirebaseRemoteConfig : Java.Lang.Object
    {
        static readonly FirebaseRemoteConfig Inst = new();
        readonly Dictionary<string, string> _defaults = new();
        Dictionary<string, string> _fetched = new();
        Dictionary<string, string> _active = new();

        public static FirebaseRemoteConfig Instance { get { _ = FirebaseApp.Instance; return Inst; } }
        public FirebaseRemoteConfigSettings Settings { get; private set; } = new();

        public static string SettingsPath =>
            Environment.GetEnvironmentVariable("ASSISTANT_SETTINGS") is { Length: > 0 } p ? p : System.IO.Path.Combine(Application.DataDirectory, "settings.json");

        public global::Android.Gms.Tasks.Task SetConfigSettingsAsync(FirebaseRemoteConfigSettings settings)
        {
            Settings = settings;
            return global::Android.Gms.Tasks.Tasks.ForResult(null);
        }

        public global::Android.Gms.Tasks.Task SetDefaultsAsync(IDictionary<string, Java.Lang.Object> defaults)
        {
            lock (_defaults) foreach (var kv in defaults) _defaults[kv.Key] = kv.Value?.ToString();
            return global::Android.Gms.Tasks.Tasks.ForResult(null);
        }

        /// <summary>
        /// The resource id is ignored, so no defaults are loaded. The library reads them from that
        /// XML resource.
        /// </summary>
        public global::Android.Gms.Tasks.Task SetDefaultsAsync(int resourceId) => global::Android.Gms.Tasks.Tasks.ForResult(null);

        public global::Android.Gms.Tasks.Task Fetch()
        {
            var source = new global::Android.Gms.Tasks.TaskCompletionSource();
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    _fetched = Read();
                    source.SetResult(null);
                }
                catch (Exception e)
                {
                    source.SetException(new Java.Lang.Exception("Remote config fetch failed: " + e.Message));
                }
            });
            return source.Task;
        }

        /// <summary>
        /// The interval is ignored, as is Settings.MinimumFetchIntervalInSeconds, so every fetch
        /// rereads the settings file. The library serves cached values until the interval has
        /// passed.
        /// </summary>
        public global::Android.Gms.Tasks.Task Fetch(long minimumFetchIntervalInSeconds) => Fetch();

        public global::Android.Gms.Tasks.Task Activate()
        {
            var changed = !_fetched.SequenceEqual(_active);
            _active = new Dictionary<string, string>(_fetched);
            return global::Android.Gms.Tasks.Tasks.ForResult(new Java.Lang.Boolean(changed));
        }

        public global::Android.Gms.Tasks.Task FetchAndActivate()
        {
            var source = new global::Android.Gms.Tasks.TaskCompletionSource();
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    _fetched = Read();
                    var changed = !_fetched.SequenceEqual(_active);
                    _active = new Dictionary<string, string>(_fetched);
                    source.SetResult(new Java.Lang.Boolean(changed));
                }
                catch (Exception e)
                {
                    source.SetException(new Java.Lang.Exception("Remote config fetch failed: " + e.Message));
                }
            });
            return source.Task;
        }

        static Dictionary<string, string> Read()
        {
            var path = SettingsPath;
            if (!File.Exists(path)) throw new FileNotFoundException("no settings file", path);
            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            var values = new Dictionary<string, string>();
            foreach (var p in doc.RootElement.EnumerateObject())
                values[p.Name] = p.Value.ValueKind switch
                {
                    JsonValueKind.String => p.Value.GetString(),
                    JsonValueKind.True => "true",
                    JsonValueKind.False => "false",
                    JsonValueKind.Null => null,
                    _ => p.Value.GetRawText()
                };
            return values;
        }

        string Value(string key)
        {
            if (_active.TryGetValue(key, out var v)) return v;
            lock (_defaults) return _defaults.TryGetValue(key, out var d) ? d : null;
        }

        public string GetString(string key) => Value(key) ?? "";
        public bool GetBoolean(string key) => Value(key) is { } v && (v.Equals("true", StringComparison.OrdinalIgnoreCase) || v == "1" || v.Equals("yes", StringComparison.OrdinalIgnoreCase) || v.Equals("on", StringComparison.OrdinalIgnoreCase));
        public long GetLong(string key) => long.TryParse(Value(key), out var l) ? l : 0;
        public double GetDouble(string key) => double.TryParse(Value(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : 0;
        public IDictionary<string, string> All => new Dictionary<string, string>(_active);
    }
}
