// Stand-in for the Android platform (Mono.Android / Java.Interop): the JNI plumbing that generated binding code calls.
// There is no Java VM here: calls "into Java" do nothing and return defaults, handles map back to the managed objects;
// the Java code of the library classes the app's own bindings call is played by JavaCode.
using System.Collections;
using Android.Runtime;
using Java.Interop;

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }
        JniPeerMembers JniPeerMembers { get; }
    }

    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    public readonly struct JniArgumentValue
    {
        readonly long _value;
        public JniArgumentValue(IntPtr value) { _value = value.ToInt64(); }
        public JniArgumentValue(int value) { _value = value; }
        public JniArgumentValue(long value) { _value = value; }
        public JniArgumentValue(bool value) { _value = value ? 1 : 0; }
        public JniArgumentValue(float value) { _value = BitConverter.SingleToInt32Bits(value); }
        public JniArgumentValue(double value) { _value = BitConverter.DoubleToInt64Bits(value); }
        public JniArgumentValue(JniObjectReference value) { _value = value.Handle.ToInt64(); }
        public IntPtr AsHandle => new(_value);
        public float AsSingle => BitConverter.Int32BitsToSingle((int)_value);
    }

    /// <summary>"No arguments" for calls made outside an unsafe context (a null argument picks these overloads).</summary>
    public sealed unsafe class JniNoArguments
    {
        JniNoArguments() { }
        public static implicit operator JniArgumentValue*(JniNoArguments none) => null;
    }

    public sealed class JniType
    {
        public JniType(string name) { Name = name; }
        public string Name { get; }
        public JniObjectReference PeerReference => default;
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface = false)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods();
            StaticFields = new JniStaticFields();
            InstanceFields = new JniInstanceFields();
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniStaticFields StaticFields { get; }
        public JniInstanceFields InstanceFields { get; }

        /// <summary>Java methods: there is no Java side, so a call does nothing and answers the default.</summary>
        public sealed unsafe class JniInstanceMethods
        {
            readonly JniPeerMembers _members;
            internal JniInstanceMethods(JniPeerMembers members) { _members = members; }

            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;

            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
                // The Java constructor's (Context ...) argument becomes the view's context.
                if (parameters != null && constructorSignature.StartsWith("(Landroid/content/Context;") && self is Android.Views.View view && view.Context == null)
                    view.AttachContext(Java.Lang.Object.GetObject<Android.Content.Context>(parameters[0].AsHandle, JniHandleOwnership.DoNotTransfer));
                JavaCode.For(_members)?.Construct(constructorSignature, self, parameters);
            }

            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                new(JavaCode.For(_members)?.Invoke(encodedMember, self, parameters) ?? IntPtr.Zero);
            public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public long InvokeAbstractInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public float InvokeNonvirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;

            // Generated getters call these with null outside an unsafe context.
            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniNoArguments parameters) => default;
            public long InvokeAbstractInt64Method(string encodedMember, IJavaPeerable self, JniNoArguments parameters) => 0;
            public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniNoArguments parameters) => false;
            public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniNoArguments parameters) => 0;
        }

        public sealed unsafe class JniStaticMethods
        {
            public int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => 0;
        }

        public sealed class JniStaticFields
        {
            public JniObjectReference GetObjectValue(string encodedMember) => default;
            public int GetInt32Value(string encodedMember) => 0;
        }

        public sealed class JniInstanceFields
        {
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => default;
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => 0;
        }
    }

    /// <summary>
    /// The Java code of a library class that the app's own generated bindings call (there is no Java VM): the stand-in
    /// plays it here, by JNI type name: its constructors and its methods that answer an object.
    /// </summary>
    public abstract unsafe class JavaCode
    {
        static readonly Dictionary<string, JavaCode> ByType = new()
        {
            ["com/google/mlkit/vision/barcode/ZoomSuggestionOptions$Builder"] = new Xamarin.Google.MLKit.Vision.BarCode.ZoomSuggestionOptionsBuilderCode(),
        };

        internal static JavaCode For(JniPeerMembers members) => ByType.GetValueOrDefault(members.JniPeerTypeName);

        public virtual void Construct(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

        /// <summary>Runs the method; answers the handle of the object it returns.</summary>
        public abstract IntPtr Invoke(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters);

        /// <summary>A new managed peer of the bound class (of the caller's binding assembly) registered under that JNI name.</summary>
        protected static Java.Lang.Object NewPeer(IJavaPeerable caller, string jniTypeName) =>
            (Java.Lang.Object)Activator.CreateInstance(
                caller.GetType().Assembly.GetTypes().First(t => ((RegisterAttribute)Attribute.GetCustomAttribute(t, typeof(RegisterAttribute), false))?.Name == jniTypeName),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
    }

    /// <summary>Java-style listener events: the listener object is kept per owner and the handler list lives on it.</summary>
    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator,
            Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            if (implementor?.Target is not TImplementor impl)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty,
            Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            if (implementor?.Target is not TImplementor impl) return;
            remove(impl);
            if (empty(impl))
            {
                unsetListener(default);
                implementor = null;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public RegisterAttribute(string name, string signature, string connector, Type invokerType) : this(name, signature, connector) { }
        public RegisterAttribute(string name, string signature, Type invokerType) : this(name, signature, "") { }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface) : base(jniPeerTypeName, managedPeerType, isInterface) { }
    }

    public struct JValue
    {
        public JValue(IntPtr value) { Value = value.ToInt64(); }
        public JValue(int value) { Value = value; }
        public JValue(long value) { Value = value; }
        public JValue(bool value) { Value = value ? 1 : 0; }
        public JValue(float value) { Value = BitConverter.SingleToInt32Bits(value); }
        public JValue(IJavaObject value) { Value = value?.Handle.ToInt64() ?? 0; }
        public long Value { get; }
    }

    /// <summary>JNI entry points used by generated code: handles are the managed objects' own numbers; arrays stay managed.</summary>
    public static class JNIEnv
    {
        static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, object> Arrays = new();
        static long _nextArray = 0x7000_0000;

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;
        /// <summary>
        /// Android looks the method up in the Java class; this stub answers a zero ID, and the Call
        /// methods below ignore the ID they are given.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetObjectClass(IntPtr jobject) => IntPtr.Zero;
        /// <summary>
        /// Android's NewGlobalRef creates a distinct global reference; this stub gives back the
        /// same handle, so DeleteGlobalRef below has nothing to release.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
        public static void DeleteGlobalRef(IntPtr jobject) { }
        /// <summary>
        /// Android's DeleteLocalRef releases a JNI local reference; this stub only drops an array
        /// handle from the table, so a later GetArray on that handle gives null, and any other
        /// handle is left as it was.
        /// </summary>
        public static void DeleteLocalRef(IntPtr jobject) { Arrays.TryRemove(jobject, out _); }
        /// <summary>
        /// JNI checks the object's class here; this stub answers true for any pair of handles.
        /// </summary>
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => true;
        public static string GetClassNameFromInstance(IntPtr jobject) => Java.Lang.Object.Peek(jobject)?.GetType().FullName;
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) { }
        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) { }
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue[] parms) { }
        public static unsafe int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod) => 0;
        public static unsafe bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => false;
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) => false;
        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => IntPtr.Zero;
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => IntPtr.Zero;
        /// <summary>
        /// Android creates the Java object and answers its handle; these StartCreateInstance
        /// overloads create nothing and answer a zero handle.
        /// </summary>
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters) => IntPtr.Zero;
        public static unsafe IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters) => IntPtr.Zero;
        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters) => IntPtr.Zero;
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) { }
        public static unsafe void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }
        /// <summary>
        /// Android reads the characters of the Java string; this stub answers the ToString of the
        /// managed object registered under the handle, or null when there is none.
        /// </summary>
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => Java.Lang.Object.Peek(value)?.ToString();
        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : new Java.Lang.String(text).Handle;

        public static IntPtr NewArray<T>(T[] array)
        {
            if (array == null) return IntPtr.Zero;
            var handle = new IntPtr(Interlocked.Increment(ref _nextArray));
            Arrays[handle] = array;
            return handle;
        }

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) =>
            Arrays.TryGetValue(array_ptr, out var a) ? (Array)a : null;

        public static void CopyArray<T>(T[] src, IntPtr dest) { if (Arrays.TryGetValue(dest, out var a) && a is T[] d && d != src) Array.Copy(src, d, Math.Min(src.Length, d.Length)); }
        public static void CopyArray<T>(IntPtr src, T[] dest) { if (Arrays.TryGetValue(src, out var a) && a is T[] s && s != dest) Array.Copy(s, dest, Math.Min(s.Length, dest.Length)); }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Xamarin.Android's CreateDelegate wraps the callback so that its exceptions are offered
        /// to AndroidEnvironment's UnhandledExceptionRaiser; this stub returns the delegate
        /// unchanged, so an exception propagates as thrown.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public class JavaList : Java.Lang.Object, IList
    {
        /// <summary>
        /// Items here is a managed list; Android's JavaList is backed by a Java ArrayList reached
        /// through JNI.
        /// </summary>
        protected readonly List<object> Items = new();
        public JavaList() { }
        public JavaList(IEnumerable items) { foreach (var i in items) Items.Add(i); }
        public int Count => Items.Count;
        public bool IsReadOnly => false;
        public bool IsFixedSize => false;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public object this[int index] { get => Items[index]; set => Items[index] = value; }
        public int Add(object value) { Items.Add(value); return Items.Count - 1; }
        public void Clear() => Items.Clear();
        public bool Contains(object value) => Items.Contains(value);
        public int IndexOf(object value) => Items.IndexOf(value);
        public void Insert(int index, object value) => Items.Insert(index, value);
        public void Remove(object value) => Items.Remove(value);
        public void RemoveAt(int index) => Items.RemoveAt(index);
        public void CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
        public static IntPtr ToLocalJniHandle(IList items) => items is JavaList l ? l.Handle : items == null ? IntPtr.Zero : new JavaList(items).Handle;
        /// <summary>
        /// Android wraps any Java list handle in a new JavaList; this stub finds only a handle that
        /// belongs to a managed JavaList and gives null for any other.
        /// </summary>
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => Java.Lang.Object.Peek(handle) as JavaList;
    }

    public class JavaList<T> : JavaList, IList<T>
    {
        public JavaList() { }
        public JavaList(IEnumerable<T> items) : base(items) { }
        public new T this[int index] { get => (T)Items[index]; set => Items[index] = value; }
        public void Add(T item) => Items.Add(item);
        public bool Contains(T item) => Items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) { foreach (var i in Items) array[arrayIndex++] = (T)i; }
        public int IndexOf(T item) => Items.IndexOf(item);
        public void Insert(int index, T item) => Items.Insert(index, item);
        public bool Remove(T item) => Items.Remove(item);
        public new IEnumerator<T> GetEnumerator() => Items.Cast<T>().GetEnumerator();
        public static IntPtr ToLocalJniHandle(IList<T> items) => items is JavaList<T> l ? l.Handle : items == null ? IntPtr.Zero : new JavaList<T>(items).Handle;
        public static new IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => Java.Lang.Object.Peek(handle) as JavaList<T>;
    }

    public class JavaSet<T> : Java.Lang.Object, ICollection<T>
    {
        readonly HashSet<T> _items = new();
        public JavaSet() { }
        public JavaSet(IEnumerable<T> items) { foreach (var i in items) _items.Add(i); }
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => _items.Add(item);
        public void Clear() => _items.Clear();
        public bool Contains(T item) => _items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
        public bool Remove(T item) => _items.Remove(item);
        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public static IntPtr ToLocalJniHandle(ICollection<T> items) => items is JavaSet<T> s ? s.Handle : items == null ? IntPtr.Zero : new JavaSet<T>(items).Handle;
        /// <summary>
        /// As with the lists, FromJniHandle gives null unless the handle belongs to a managed
        /// JavaSet of the same T, where Android wraps any Java set handle.
        /// </summary>
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => Java.Lang.Object.Peek(handle) as JavaSet<T>;
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(System.Exception exception) { Exception = exception; }
        public System.Exception Exception { get; }
        public bool Handled { get; set; }
    }

    /// <summary>Unhandled exceptions of the UI loop are offered here first (as on Android).</summary>
    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        internal static bool Raise(System.Exception e)
        {
            var handler = UnhandledExceptionRaiser;
            if (handler == null) return false;
            var args = new RaiseThrowableEventArgs(e);
            handler(null, args);
            return args.Handled;
        }
    }

    public static class Extensions
    {
        /// <summary>
        /// Android's JavaCast can create a new peer of type T for the same Java object; this stub
        /// only casts the managed object and gives null when it is not already a T.
        /// </summary>
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject => instance as T;
    }
}

// Delegate types the binding generator emits next to the generated code (names encode the JNI signature): the ones
// the project's generated files use and its __NamespaceMapping__.cs does not declare.
public delegate IntPtr _JniMarshal_PPI_L(IntPtr p0, IntPtr p1, int p2);
public delegate void _JniMarshal_PPI_V(IntPtr p0, IntPtr p1, int p2);
public delegate bool _JniMarshal_PPI_Z(IntPtr p0, IntPtr p1, int p2);
public delegate IntPtr _JniMarshal_PPJL_L(IntPtr p0, IntPtr p1, long p2, IntPtr p3);
public delegate void _JniMarshal_PPLI_V(IntPtr p0, IntPtr p1, IntPtr p2, int p3);
public delegate IntPtr _JniMarshal_PPLLLL_L(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4, IntPtr p5);
public delegate IntPtr _JniMarshal_PPLLL_L(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3, IntPtr p4);
public delegate int _JniMarshal_PPLL_I(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
public delegate IntPtr _JniMarshal_PPLL_L(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
public delegate void _JniMarshal_PPLL_V(IntPtr p0, IntPtr p1, IntPtr p2, IntPtr p3);
public delegate int _JniMarshal_PPLZ_I(IntPtr p0, IntPtr p1, IntPtr p2, bool p3);
public delegate int _JniMarshal_PPL_I(IntPtr p0, IntPtr p1, IntPtr p2);
public delegate void _JniMarshal_PPL_V(IntPtr p0, IntPtr p1, IntPtr p2);
public delegate bool _JniMarshal_PPL_Z(IntPtr p0, IntPtr p1, IntPtr p2);
public delegate IntPtr _JniMarshal_PPZL_L(IntPtr p0, IntPtr p1, bool p2, IntPtr p3);
public delegate void _JniMarshal_PPZ_V(IntPtr p0, IntPtr p1, bool p2);
public delegate bool _JniMarshal_PP_Z(IntPtr p0, IntPtr p1);
