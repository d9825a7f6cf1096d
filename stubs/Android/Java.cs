// Stand-in for the Android platform (Mono.Android / Java.Interop): Java.Lang, Java.Util, Java.IO, Java.Net, Java.Security.
// Java objects are plain .NET objects here; a Handle is a process-wide number that maps back to its object.
using System.Collections;
using System.Collections.Concurrent;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static long _next = 0x1000;
        static readonly ConcurrentDictionary<IntPtr, WeakReference<Object>> Peers = new();
        IntPtr _handle;

        public Object() { }
        /// <summary>
        /// Both arguments are ignored in this stub. In Mono.Android this constructor adopts the
        /// given JNI reference as the Handle; here a Handle is numbered only when it is first read.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer) { }

        public IntPtr Handle
        {
            get
            {
                if (_handle == IntPtr.Zero)
                {
                    _handle = new IntPtr(Interlocked.Increment(ref _next));
                    Peers[_handle] = new WeakReference<Object>(this);
                }
                return _handle;
            }
        }

        public JniObjectReference PeerReference => new(Handle);
        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
        public bool IsDisposed { get; private set; }

        /// <summary>Generated bindings hand over the handle "created on the Java side": none here, the managed object is its own peer.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { }

        internal static Object Peek(IntPtr handle) =>
            handle != IntPtr.Zero && Peers.TryGetValue(handle, out var w) && w.TryGetTarget(out var o) ? o : null;

        /// <summary>
        /// Gives null for a handle with no live object and ignores transfer. Mono.Android instead
        /// creates a new managed wrapper of the requested type for a Java object it has not seen
        /// before.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class => Peek(handle) as T;
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => Peek(handle) as T;
        public static object GetObject(IntPtr handle, JniHandleOwnership transfer, Type type) => Peek(handle);

        /// <summary>
        /// Gives null when the object is not already a T. Mono.Android's JavaCast checks the Java
        /// type, can wrap the object in a new peer, and throws InvalidCastException on a mismatch.
        /// </summary>
        public T JavaCast<T>() where T : class, IJavaObject => this as T;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only marks the object as disposed. Mono.Android also releases the object's JNI reference
        /// here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
        }

        public virtual bool Equals(Object obj) => ReferenceEquals(this, obj) || base.Equals(obj);
        public Class Class => new(GetType());

        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(float value) => new Float(value);
        public static implicit operator Object(double value) => new Double(value);
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator bool(Object value) => value is Boolean b && b.BooleanValue();
        public static explicit operator int(Object value) => value is Integer i ? i.IntValue() : 0;
    }

    public sealed class Class : Object
    {
        public Class(Type type) { Type = type; }
        public Type Type { get; }
        /// <summary>
        /// Gives the .NET full name of the managed type, such as Java.Lang.Integer, rather than the
        /// Java class name java.lang.Integer that Android reports.
        /// </summary>
        public string Name => Type.FullName;
        public override string ToString() => "class " + Name;
    }

    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }

    public sealed class String : Object, ICharSequence, IComparable
    {
        readonly string _value;
        public String(string value) { _value = value ?? ""; }
        public char CharAt(int index) => _value[index];
        public int Length() => _value.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(_value.Substring(start, end - start));
        public override string ToString() => _value;
        public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public int CompareTo(object obj) => string.CompareOrdinal(_value, obj?.ToString());
        public override bool Equals(object obj) => obj is String s && s._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
    }

    public abstract class Number : Object
    {
        public abstract double DoubleValue();
        public virtual int IntValue() => (int)DoubleValue();
        public virtual long LongValue() => (long)DoubleValue();
        public virtual float FloatValue() => (float)DoubleValue();
        /// <summary>
        /// Uses .NET's shortest round-trip text of the double. Double 1.0 therefore prints "1"
        /// where Java prints "1.0", and Float 0.1f prints its widened value "0.10000000149011612"
        /// where Java prints "0.1".
        /// </summary>
        public override string ToString() => DoubleValue().ToString(System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Number n && n.GetType() == GetType() && n.DoubleValue() == DoubleValue();
        public override int GetHashCode() => DoubleValue().GetHashCode();
    }

    public sealed class Integer : Number
    {
        readonly int _v;
        public Integer(int value) { _v = value; }
        public override double DoubleValue() => _v;
        public override int IntValue() => _v;
        public override string ToString() => _v.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public static Integer ValueOf(int value) => new(value);
        public static implicit operator int(Integer value) => value._v;
    }

    public sealed class Long : Number
    {
        readonly long _v;
        public Long(long value) { _v = value; }
        public override double DoubleValue() => _v;
        public override long LongValue() => _v;
        public override string ToString() => _v.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class Float : Number
    {
        readonly float _v;
        public Float(float value) { _v = value; }
        public override double DoubleValue() => _v;
        public override float FloatValue() => _v;
    }

    public sealed class Double : Number
    {
        readonly double _v;
        public Double(double value) { _v = value; }
        public override double DoubleValue() => _v;
    }

    public sealed class Boolean : Object
    {
        readonly bool _v;
        public Boolean(bool value) { _v = value; }
        public bool BooleanValue() => _v;
        public override string ToString() => _v ? "true" : "false";
        public override bool Equals(object obj) => obj is Boolean b && b._v == _v;
        public override int GetHashCode() => _v.GetHashCode();
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action _action;
        public Runnable() { }
        public Runnable(Action handler) { _action = handler; }
        public virtual void Run() => _action?.Invoke();
    }

    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
        public IntPtr Handle => IntPtr.Zero;
        public JniObjectReference PeerReference => default;
        public virtual JniPeerMembers JniPeerMembers => null;
        public void Dispose() { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception inner) : base(message, inner) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
    }

    /// <summary>The Java runtime of this process: reports what .NET knows about memory and processors.</summary>
    public sealed class Runtime : Object
    {
        static readonly Runtime Instance = new();
        public static Runtime GetRuntime() => Instance;
        public void Gc() => GC.Collect();
        public void Exit(int status) => Environment.Exit(status);

        /// <summary>
        /// The phone's shell. It knows ping, which answers from the phone's network (Microsoft.Maui.Networking.Connectivity
        /// of the Essentials stand-in, when the program has it): this machine sends nothing to the host it names.
        /// </summary>
        public Process Exec(string command)
        {
            var program = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
            if (program != "ping") throw new Java.IO.IOException("Cannot run program \"" + program + "\": not found");
            var connectivity = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType("Microsoft.Maui.Networking.Connectivity")).FirstOrDefault(t => t != null);
            var access = connectivity?.GetProperty("NetworkAccess")?.GetValue(null)?.ToString();
            return new Process(access is null or "Internet" ? 0 : 1);
        }
    }

    public class Process : Object
    {
        readonly int _exitCode;
        internal Process(int exitCode) { _exitCode = exitCode; }
        public int WaitFor() => _exitCode;
        public void Destroy() { }
    }

    public class IllegalThreadStateException : IllegalArgumentException
    {
        public IllegalThreadStateException(string message) : base(message) { }
    }

    public static class Thread
    {
        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
    }
}

namespace Java.IO
{
    public interface ICloseable : IJavaObject
    {
        void Close();
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child)) { }
        public string AbsolutePath { get; }
        /// <summary>
        /// Always gives the absolute path. Java's getPath returns the path string as it was passed,
        /// relative or not.
        /// </summary>
        public string Path => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);
        /// <summary>
        /// Deletes only regular files, so an empty directory gives false. Java's File.delete
        /// removes an empty directory.
        /// </summary>
        public bool Delete() { if (System.IO.File.Exists(AbsolutePath)) { System.IO.File.Delete(AbsolutePath); return true; } return false; }
        public override string ToString() => AbsolutePath;
    }
}

namespace Java.Net
{
    public class SocketException : Java.IO.IOException { public SocketException() { } public SocketException(string m) : base(m) { } }
    public class SocketTimeoutException : Java.IO.IOException { public SocketTimeoutException() { } public SocketTimeoutException(string m) : base(m) { } }
    public class UnknownHostException : Java.IO.IOException { public UnknownHostException() { } public UnknownHostException(string m) : base(m) { } }
    public class ConnectException : SocketException { public ConnectException() { } public ConnectException(string m) : base(m) { } }
    public class URISyntaxException : Java.Lang.Exception { public URISyntaxException() { } public URISyntaxException(string input, string reason) : base(reason + ": " + input) { } }
}

namespace Java.Security
{
    public class GeneralSecurityException : Java.Lang.Exception { public GeneralSecurityException() { } public GeneralSecurityException(string m) : base(m) { } }
    public class KeyException : GeneralSecurityException { public KeyException() { } public KeyException(string m) : base(m) { } }
    public class InvalidKeyException : KeyException { public InvalidKeyException() { } public InvalidKeyException(string m) : base(m) { } }
    public class UnrecoverableKeyException : GeneralSecurityException { public UnrecoverableKeyException() { } public UnrecoverableKeyException(string m) : base(m) { } }
}

namespace Java.Util
{
    public interface ICollection : IJavaObject { int Size(); bool IsEmpty { get; } }
    public interface IList : ICollection { }

    public class ArrayList : Java.Lang.Object, IList, IEnumerable
    {
        readonly List<Java.Lang.Object> _items = new();
        public ArrayList() { }
        public ArrayList(IEnumerable<Java.Lang.Object> items) { _items.AddRange(items); }
        public bool IsEmpty => _items.Count == 0;
        public int Size() => _items.Count;
        public bool Add(Java.Lang.Object item) { _items.Add(item); return true; }
        public Java.Lang.Object Get(int index) => _items[index];
        public Java.Lang.Object[] ToArray() => _items.ToArray();
        public void Clear() => _items.Clear();
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class LinkedHashSet : Java.Lang.Object, ICollection, IEnumerable
    {
        readonly List<Java.Lang.Object> _items = new();
        public LinkedHashSet() { }
        public bool IsEmpty => _items.Count == 0;
        public int Size() => _items.Count;
        public bool Add(Java.Lang.Object item) { if (_items.Contains(item)) return false; _items.Add(item); return true; }
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class Locale : Java.Lang.Object
    {
        public Locale(string language) { Language = language; }
        public Locale(string language, string country) { Language = language; Country = country; }
        public string Language { get; }
        public string Country { get; } = "";
        /// <summary>
        /// Holds only the current culture's two-letter language and an empty Country, so ToString
        /// gives just the language. Android's default locale also carries the country.
        /// </summary>
        public static Locale Default => new(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
        public override string ToString() => Country == "" ? Language : Language + "_" + Country;
    }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor : IJavaObject
    {
        void Execute(Java.Lang.IRunnable command);
    }

    public interface IExecutorService : IExecutor, IDisposable
    {
        void Shutdown();
        bool IsShutdown { get; }
    }

    public interface IFuture : IJavaObject
    {
        Java.Lang.Object Get();
        bool Cancel(bool mayInterruptIfRunning);
        bool IsDone { get; }
        bool IsCancelled { get; }
    }

    public sealed class TimeUnit : Java.Lang.Object
    {
        readonly long _nanos;
        TimeUnit(long nanos) { _nanos = nanos; }
        public static readonly TimeUnit Nanoseconds = new(1), Microseconds = new(1_000), Milliseconds = new(1_000_000), Seconds = new(1_000_000_000),
            Minutes = new(60_000_000_000), Hours = new(3_600_000_000_000), Days = new(86_400_000_000_000);
    }

    /// <summary>Executors: a single-thread executor is one worker thread taking commands in order.</summary>
    public static class Executors
    {
        public static IExecutorService NewSingleThreadExecutor() => new SingleThreadExecutor();

        sealed class SingleThreadExecutor : Java.Lang.Object, IExecutorService
        {
            readonly BlockingCollection<Java.Lang.IRunnable> _queue = new();

            public SingleThreadExecutor()
            {
                var thread = new System.Threading.Thread(() =>
                {
                    foreach (var command in _queue.GetConsumingEnumerable())
                    {
                        try { command.Run(); }
                        catch (System.Exception e) { Android.Util.Log.Error("Executor", e.ToString()); }
                    }
                }) { IsBackground = true, Name = "executor" };
                thread.Start();
            }

            public bool IsShutdown => _queue.IsAddingCompleted;
            /// <summary>
            /// After Shutdown a command is silently dropped. Java's executors throw
            /// RejectedExecutionException instead.
            /// </summary>
            public void Execute(Java.Lang.IRunnable command) { if (!_queue.IsAddingCompleted) _queue.Add(command); }
            public void Shutdown() => _queue.CompleteAdding();
        }
    }
}
