// Stand-in for the Android platform (Mono.Android): Android.OS (Bundle, Looper/Handler UI loop, Build, Process), Android.Util.
using System.Collections.Concurrent;
using Android.Runtime;

namespace Android.OS
{
    /// <summary>A key/value store (extras, saved state).</summary>
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Map = new();

        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.Map) Map[kv.Key] = kv.Value; }

        public ICollection<string> KeySet() => Map.Keys.ToList();
        public bool ContainsKey(string key) => Map.ContainsKey(key);
        public bool IsEmpty => Map.Count == 0;
        public int Size() => Map.Count;
        public void Remove(string key) => Map.Remove(key);
        public void Clear() => Map.Clear();

        public void PutString(string key, string value) => Map[key] = value;
        public void PutInt(string key, int value) => Map[key] = value;
        public void PutLong(string key, long value) => Map[key] = value;
        public void PutBoolean(string key, bool value) => Map[key] = value;
        public void PutDouble(string key, double value) => Map[key] = value;
        public void PutBundle(string key, Bundle value) => Map[key] = value;
        public void PutStringArray(string key, string[] value) => Map[key] = value;

        /// <summary>
        /// A value that is not a string comes back as its ToString text in this stub; Android's
        /// Bundle gives null for a value of another type.
        /// </summary>
        public string GetString(string key) => Map.TryGetValue(key, out var v) ? v?.ToString() : null;
        public string GetString(string key, string defaultValue) => Map.TryGetValue(key, out var v) && v != null ? v.ToString() : defaultValue;
        public int GetInt(string key, int defaultValue = 0) => Map.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public long GetLong(string key, long defaultValue = 0) => Map.TryGetValue(key, out var v) && v is long l ? l : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => Map.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
        public double GetDouble(string key, double defaultValue = 0) => Map.TryGetValue(key, out var v) && v is double d ? d : defaultValue;
        public float GetFloat(string key, float defaultValue = 0) => Map.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public string[] GetStringArray(string key) => Map.TryGetValue(key, out var v) ? v as string[] : null;
        public Java.Lang.Object Get(string key) => Map.TryGetValue(key, out var v) ? ToJava(v) : null;

        static Java.Lang.Object ToJava(object v) => v switch
        {
            null => null,
            Java.Lang.Object o => o,
            string s => s,
            int i => i,
            long l => l,
            bool b => b,
            double d => d,
            float f => f,
            _ => new Java.Lang.String(v.ToString())
        };

        public override string ToString() => "Bundle[{" + string.Join(", ", Map.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
    }

    public interface IParcelable : IJavaObject { }

    public interface IBinder : IJavaObject { }

    public enum BuildVersionCodes
    {
        Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29, R = 30, S = 31, SV2 = 32, Tiramisu = 33, UpsideDownCake = 34
    }

    public static class Build
    {
        /// <summary>
        /// These are fixed values in this stub, so every run reports the same device and an API 34
        /// release. On Android they report the device's own build.
        /// </summary>
        public static string Device => "textphone";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
            public static string Release => "14";
        }
    }

    public static class Process
    {
        public static int MyPid() => Environment.ProcessId;
    }

    /// <summary>
    /// The UI loop: one thread runs posted work in order (and delayed work when due). It is also the SynchronizationContext
    /// of that thread, so the app's async continuations come back to it.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        static Looper _main;
        readonly object _gate = new();
        readonly List<(long due, long seq, Action action)> _queue = new();
        long _seq;
        bool _quit;

        Looper() { Thread = System.Threading.Thread.CurrentThread; }

        public static Looper MainLooper => _main ??= new Looper();
        /// <summary>
        /// Only the main looper exists in this stub, so any other thread gets null, even one that
        /// would have prepared its own looper on Android.
        /// </summary>
        public static Looper MyLooper() => _main != null && _main.Thread == System.Threading.Thread.CurrentThread ? _main : null;
        public System.Threading.Thread Thread { get; private set; }
        public bool IsCurrentThread => Thread == System.Threading.Thread.CurrentThread;

        /// <summary>Makes the calling thread the main (UI) thread.</summary>
        public static void PrepareMainLooper()
        {
            // This can be called again and moves the main loop to the calling thread; Android
            // throws IllegalStateException when the main looper is already prepared.
            MainLooper.Thread = System.Threading.Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(MainLooper));
        }

        internal void Post(Action action, long delayMillis = 0)
        {
            lock (_gate)
            {
                var due = Environment.TickCount64 + Math.Max(0, delayMillis);
                var item = (due, _seq++, action);
                var i = _queue.FindIndex(q => q.due > due);
                if (i < 0) _queue.Add(item); else _queue.Insert(i, item);
                Monitor.PulseAll(_gate);
            }
        }

        internal void Remove(Action action)
        {
            lock (_gate) _queue.RemoveAll(q => q.action == action);
        }

        /// <summary>Runs due work until the condition holds (or the loop quits).</summary>
        internal void RunUntil(Func<bool> done, int timeoutMillis = -1)
        {
            var end = timeoutMillis < 0 ? long.MaxValue : Environment.TickCount64 + timeoutMillis;
            while (!_quit && !done())
            {
                Action next = null;
                lock (_gate)
                {
                    var now = Environment.TickCount64;
                    if (now >= end) return;
                    if (_queue.Count > 0 && _queue[0].due <= now)
                    {
                        next = _queue[0].action;
                        _queue.RemoveAt(0);
                    }
                    else
                    {
                        var wait = _queue.Count > 0 ? _queue[0].due - now : 200;
                        Monitor.Wait(_gate, (int)Math.Clamp(Math.Min(wait, end - now), 1, 200));
                    }
                }
                if (next != null) RunSafely(next);
            }
        }

        /// <summary>True when nothing is due right now.</summary>
        internal bool IsIdle
        {
            get { lock (_gate) return _queue.Count == 0 || _queue[0].due > Environment.TickCount64; }
        }

        internal static void RunSafely(Action action)
        {
            try { action(); }
            catch (System.Exception e)
            {
                if (!AndroidEnvironment.Raise(e))
                    Android.Util.Log.Error("AndroidRuntime", "FATAL EXCEPTION (UI loop): " + e);
            }
        }

        public void Quit()
        {
            lock (_gate) { _quit = true; Monitor.PulseAll(_gate); }
        }
    }

    sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper _looper;
        public LooperSynchronizationContext(Looper looper) { _looper = looper; }
        public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (_looper.IsCurrentThread) { d(state); return; }
            using var done = new ManualResetEventSlim();
            System.Exception error = null;
            _looper.Post(() => { try { d(state); } catch (System.Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
            if (error != null) throw error;
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper _looper;
        /// <summary>
        /// A thread that is not the main looper's thread falls back to the main looper in this
        /// stub; Android's parameterless constructor throws on a thread that has not prepared a
        /// looper.
        /// </summary>
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper) { }
        public Handler(Looper looper) { _looper = looper ?? Looper.MainLooper; }
        public Looper Looper => _looper;
        /// <summary>
        /// This always reports true, even after Quit; Android's Handler returns false when its
        /// looper is exiting and the work could not be queued.
        /// </summary>
        public bool Post(Action action) { _looper.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable runnable) { _looper.Post(runnable.Run); return true; }
        public bool PostDelayed(Action action, long delayMillis) { _looper.Post(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable runnable, long delayMillis) { _looper.Post(runnable.Run, delayMillis); return true; }
        public void RemoveCallbacks(Action action) => _looper.Remove(action);
    }
}

namespace Android.Util
{
    /// <summary>logcat: written to standard error (the device's screen is standard output).</summary>
    public static class Log
    {
        /// <summary>ASSISTANT_LOGCAT: "1" writes every level, "0" nothing; by default warnings and errors.</summary>
        static readonly string Levels = Environment.GetEnvironmentVariable("ASSISTANT_LOGCAT") switch { "1" => "VDIWE", "0" => "", _ => "WE" };

        static int Write(string level, string tag, string msg)
        {
            if (Levels.Contains(level)) Console.Error.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {level}/{tag}: {msg}");
            // This always returns 0, while Android's Log methods return the number of bytes
            // written.
            return 0;
        }
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Debug(string tag, string msg, System.Exception e) => Write("D", tag, msg + " " + e);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Warn(string tag, string msg, System.Exception e) => Write("W", tag, msg + " " + e);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Error(string tag, string msg, System.Exception e) => Write("E", tag, msg + " " + e);
        public static int Verbose(string tag, string msg) => Write("V", tag, msg);
    }

    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
        bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
        int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
        string IdAttribute { get; }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2340;
        public float Density { get; set; } = 2.75f;
        public float ScaledDensity { get; set; } = 2.75f;
        public float Xdpi { get; set; } = 440;
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Px => value,
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
            ComplexUnitType.In => value * metrics.Xdpi,
            ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
            _ => value
        };
    }

    public sealed class Size : Java.Lang.Object
    {
        public Size(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
        public override string ToString() => Width + "x" + Height;
    }

    public class Range : Java.Lang.Object
    {
        public Range(Java.Lang.Object lower, Java.Lang.Object upper) { Lower = lower; Upper = upper; }
        public Java.Lang.Object Lower { get; }
        public Java.Lang.Object Upper { get; }
    }

    public class Pair : Java.Lang.Object
    {
        public Pair(Java.Lang.Object first, Java.Lang.Object second) { First = first; Second = second; }
        public Java.Lang.Object First { get; }
        public Java.Lang.Object Second { get; }
    }

    [Flags]
    public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2, Crlf = 4, UrlSafe = 8 }

    public static class Base64
    {
        public static byte[] Decode(string str, Base64Flags flags)
        {
            var s = str.Trim();
            if (flags.HasFlag(Base64Flags.UrlSafe)) s = s.Replace('-', '+').Replace('_', '/');
            s = s.Replace("\n", "").Replace("\r", "");
            while (s.Length % 4 != 0) s += "=";
            // Malformed input throws FormatException from Convert.FromBase64String, where
            // Android's Base64.decode throws IllegalArgumentException.
            return Convert.FromBase64String(s);
        }
    }
}
