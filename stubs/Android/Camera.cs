// Stand-in for AndroidX CameraX (Xamarin.AndroidX.Camera.Core/Camera2/Lifecycle/View) and Guava's ListenableFuture.
// The phone's camera: use cases bound to a lifecycle owner; while bound and analysing, the frames the device "shows" the
// camera (scan <code>) go to the image analyzer on its executor. UseCase, ICamera, FocusMeteringAction and SessionProcessor
// are the project's own generated bindings: here are only the types around them.
using System.Reflection;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Lifecycle;
using Java.Util.Concurrent;

namespace Google.Common.Util.Concurrent
{
    public interface IListenableFuture : IFuture
    {
        void AddListener(Java.Lang.IRunnable listener, IExecutor executor);
    }

    /// <summary>A future that is already done with its value.</summary>
    public sealed class ImmediateFuture : Java.Lang.Object, IListenableFuture
    {
        readonly Java.Lang.Object _value;
        public ImmediateFuture(Java.Lang.Object value) { _value = value; }
        public Java.Lang.Object Get() => IsCancelled ? throw new Java.Lang.IllegalStateException("cancelled") : _value;
        public bool Cancel(bool mayInterruptIfRunning) => false;
        public bool IsDone => true;
        public bool IsCancelled => false;
        public void AddListener(Java.Lang.IRunnable listener, IExecutor executor) => executor.Execute(listener);
    }
}

namespace AndroidX.Camera.Core
{
    public interface ICameraInfo : IJavaObject
    {
        int SensorRotationDegrees { get; }
        bool HasFlashUnit { get; }
    }

    public interface ICameraControl : IJavaObject
    {
        Google.Common.Util.Concurrent.IListenableFuture EnableTorch(bool torch);
        Google.Common.Util.Concurrent.IListenableFuture SetZoomRatio(float ratio);
        Google.Common.Util.Concurrent.IListenableFuture SetLinearZoom(float linearZoom);
        Google.Common.Util.Concurrent.IListenableFuture StartFocusAndMetering(Java.Lang.Object action);
        Google.Common.Util.Concurrent.IListenableFuture CancelFocusAndMetering();
    }

    public interface IImageInfo : IJavaObject
    {
        int RotationDegrees { get; }
        long Timestamp { get; }
    }

    public interface IImageProxy : IJavaObject, Java.IO.ICloseable
    {
        Image Image { get; }
        IImageInfo ImageInfo { get; }
        int Width { get; }
        int Height { get; }
        int Format { get; }
    }

    public class MeteringPoint : Java.Lang.Object
    {
        public MeteringPoint() { }
        protected MeteringPoint(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public float Size { get; set; }
    }

    public abstract class MeteringPointFactory : Java.Lang.Object
    {
        /// <summary>
        /// The coordinates are ignored and Size stays 0, unlike CameraX, which maps x and y into
        /// the camera's frame and gives the point its default size.
        /// </summary>
        public MeteringPoint CreatePoint(float x, float y) => new();
        public MeteringPoint CreatePoint(float x, float y, float size) => new() { Size = size };
    }

    public class ResolutionInfo : Java.Lang.Object
    {
        /// <summary>
        /// The rotation is a fixed 90 degrees here; CameraX reports the rotation of the bound
        /// output.
        /// </summary>
        public int RotationDegrees => 90;
    }

    public class CameraEffect : Java.Lang.Object
    {
        protected CameraEffect() { }
        protected CameraEffect(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ViewPort : Java.Lang.Object
    {
        internal ViewPort(int rotation) { Rotation = rotation; }
        public int Rotation { get; }
    }

    public sealed class CameraSelector : Java.Lang.Object
    {
        public const int LensFacingBack = 1, LensFacingFront = 0;
        CameraSelector(int lensFacing) { LensFacing = lensFacing; }
        public int LensFacing { get; }
        public static CameraSelector DefaultBackCamera { get; } = new(LensFacingBack);
        public static CameraSelector DefaultFrontCamera { get; } = new(LensFacingFront);

        public class Builder : Java.Lang.Object
        {
            int _lens = LensFacingBack;
            public Builder RequireLensFacing(int lensFacing) { _lens = lensFacing; return this; }
            public CameraSelector Build() => new(_lens);
        }
    }

    /// <summary>A preview use case: shows the camera on a surface (nothing to see on a text phone).</summary>
    public class Preview : Java.Lang.Object
    {
        public ISurfaceProvider SurfaceProvider { get; private set; }
        public void SetSurfaceProvider(ISurfaceProvider surfaceProvider) => SurfaceProvider = surfaceProvider;
        public void SetSurfaceProvider(IExecutor executor, ISurfaceProvider surfaceProvider) => SurfaceProvider = surfaceProvider;

        public interface ISurfaceProvider : IJavaObject { }

        public class Builder : Java.Lang.Object
        {
            /// <summary>
            /// Target resolution and rotation are dropped here; CameraX uses them to choose the
            /// output size and orientation.
            /// </summary>
            public Builder SetTargetResolution(Size resolution) => this;
            public Builder SetTargetRotation(int rotation) => this;
            public Preview Build() => new();
        }
    }

    /// <summary>Image analysis: frames go to the analyzer on its executor while the use case is bound.</summary>
    public class ImageAnalysis : Java.Lang.Object
    {
        public const int StrategyKeepOnlyLatest = 0, StrategyBlockProducer = 1;
        IExecutor _executor;
        IAnalyzer _analyzer;

        public int BackpressureStrategy { get; private set; }
        public Size TargetResolution { get; private set; }
        internal bool Bound { get; set; }

        public void SetAnalyzer(IExecutor executor, IAnalyzer analyzer) { _executor = executor; _analyzer = analyzer; }

        /// <summary>Hands one frame to the analyzer (false when there is none or the executor is shut down).</summary>
        internal bool Deliver(IImageProxy frame)
        {
            var analyzer = _analyzer;
            var executor = _executor;
            if (!Bound || analyzer == null || executor == null) return false;
            if (executor is IExecutorService { IsShutdown: true }) return false;
            // Every frame is posted whatever BackpressureStrategy says and whether or not the last
            // frame was closed, unlike CameraX, which keeps only the latest frame or blocks until
            // the analyzer closes its image.
            executor.Execute(new Java.Lang.Runnable(() => analyzer.Analyze(frame)));
            return true;
        }

        public interface IAnalyzer : IJavaObject
        {
            void Analyze(IImageProxy image);
        }

        public class Builder : Java.Lang.Object
        {
            readonly ImageAnalysis _a = new();
            public Builder SetBackpressureStrategy(int strategy) { _a.BackpressureStrategy = strategy; return this; }
            public Builder SetTargetResolution(Size resolution) { _a.TargetResolution = resolution; return this; }
            /// <summary>
            /// Rotation is dropped here, unlike CameraX, which sets the rotation reported with each
            /// frame.
            /// </summary>
            public Builder SetTargetRotation(int rotation) => this;
            /// <summary>
            /// Each Build returns the same instance, so settings made after it change the use case
            /// already built, unlike CameraX, which builds a new ImageAnalysis each time.
            /// </summary>
            public ImageAnalysis Build() => _a;
        }
    }

    /// <summary>One camera frame: what the camera sees travels in its image.</summary>
    public sealed class CameraFrame : Java.Lang.Object, IImageProxy, IImageInfo
    {
        internal CameraFrame(string content) { Image = new Image(1920, 1080, content); }
        public Image Image { get; }
        public IImageInfo ImageInfo => this;
        public int RotationDegrees => 90;
        public long Timestamp => Image.Timestamp;
        public int Width => Image.Width;
        public int Height => Image.Height;
        public int Format => Image.Format;
        public bool Closed { get; private set; }
        public void Close() => Closed = true;
    }
}

namespace AndroidX.Camera.Core.Impl
{
    public interface IConfig : IJavaObject { }
    public interface ICameraConfig : IConfig { }
    public interface IUseCaseConfig : IConfig { }
    public interface IUseCaseConfigBuilder : IJavaObject { }
    public interface IUseCaseConfigFactory : IJavaObject { }
    public interface ICameraInternal : IJavaObject { }
    public interface ICameraInfoInternal : ICameraInfo { }
    public interface ICameraControlInternal : ICameraControl { }
    public interface IRequestProcessor : IJavaObject { }
    public interface ISessionProcessorCaptureCallback : IJavaObject { }

    public class SessionConfig : Java.Lang.Object
    {
        public SessionConfig() { }
        protected SessionConfig(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class StreamSpec : Java.Lang.Object
    {
        public StreamSpec() { }
        protected StreamSpec(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class OutputSurface : Java.Lang.Object
    {
        public OutputSurface() { }
        protected OutputSurface(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace AndroidX.Camera.Lifecycle
{
    using AndroidX.Camera.Core;

    /// <summary>The camera provider: binds use cases to a lifecycle owner and hands out the bound camera.</summary>
    public sealed class ProcessCameraProvider : Java.Lang.Object
    {
        static readonly ProcessCameraProvider Instance = new();
        readonly List<Java.Lang.Object> _bound = new();

        public static Google.Common.Util.Concurrent.IListenableFuture GetInstance(Context context) => new Google.Common.Util.Concurrent.ImmediateFuture(Instance);

        /// <summary>
        /// Only the back lens is reported, whatever the device; CameraX asks the actual hardware.
        /// </summary>
        public bool HasCamera(CameraSelector cameraSelector) => cameraSelector.LensFacing == CameraSelector.LensFacingBack;

        /// <summary>Binds the use cases (Preview, ImageAnalysis ...); returns the camera (the project's ICamera).</summary>
        public dynamic BindToLifecycle(ILifecycleOwner lifecycleOwner, CameraSelector cameraSelector, params Java.Lang.Object[] useCases)
        {
            // The owner's lifecycle state is never read: use cases stay bound and analysing until
            // UnbindAll, unlike CameraX, which runs them only while the owner is started and
            // unbinds them when it is destroyed.
            if (lifecycleOwner == null) throw new Java.Lang.IllegalArgumentException("lifecycleOwner");
            if (!HasCamera(cameraSelector)) throw new Java.Lang.IllegalArgumentException("No available camera can be found");
            lock (_bound)
                foreach (var u in useCases)
                {
                    if (_bound.Contains(u)) continue;
                    _bound.Add(u);
                    if (u is ImageAnalysis a) a.Bound = true;
                }
            return Android.Runtime.JavaInterfaceProxy.Create("AndroidX.Camera.Core.ICamera", PhoneCamera.Instance);
        }

        public void UnbindAll()
        {
            lock (_bound)
            {
                foreach (var a in _bound.OfType<ImageAnalysis>()) a.Bound = false;
                _bound.Clear();
            }
        }

        /// <summary>The device holds a code in front of the camera: every bound analysis gets the frame.</summary>
        internal bool ShowFrame(string content)
        {
            ImageAnalysis[] analyses;
            lock (_bound) analyses = _bound.OfType<ImageAnalysis>().ToArray();
            var delivered = false;
            foreach (var a in analyses) delivered |= a.Deliver(new CameraFrame(content));
            return delivered;
        }

        internal static ProcessCameraProvider Current => Instance;
    }

    /// <summary>The phone's back camera: its control keeps torch and zoom.</summary>
    public sealed class PhoneCamera : Java.Lang.Object, ICameraControl, ICameraInfo
    {
        internal static readonly PhoneCamera Instance = new();
        public ICameraControl CameraControl => this;
        public ICameraInfo CameraInfo => this;
        public bool TorchOn { get; private set; }
        public float ZoomRatio { get; private set; } = 1f;
        public int SensorRotationDegrees => 90;
        public bool HasFlashUnit => true;
        static Google.Common.Util.Concurrent.IListenableFuture Done() => new Google.Common.Util.Concurrent.ImmediateFuture(null);
        public Google.Common.Util.Concurrent.IListenableFuture EnableTorch(bool torch) { TorchOn = torch; return Done(); }
        /// <summary>
        /// Any ratio is kept, with no range check; CameraX fails the returned future for a ratio
        /// outside the camera's zoom range.
        /// </summary>
        public Google.Common.Util.Concurrent.IListenableFuture SetZoomRatio(float ratio) { ZoomRatio = ratio; return Done(); }
        /// <summary>
        /// Linear zoom, focus and metering change nothing here and finish at once, unlike CameraX,
        /// which acts on the camera and completes when done.
        /// </summary>
        public Google.Common.Util.Concurrent.IListenableFuture SetLinearZoom(float linearZoom) => Done();
        public Google.Common.Util.Concurrent.IListenableFuture StartFocusAndMetering(Java.Lang.Object action) => Done();
        public Google.Common.Util.Concurrent.IListenableFuture CancelFocusAndMetering() => Done();
    }
}

namespace AndroidX.Camera.View
{
    using AndroidX.Camera.Core;

    public class PreviewView : Android.Widget.FrameLayout
    {
        public PreviewView(Context context) : base(context) { }
        public PreviewView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public PreviewView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected PreviewView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ImplementationMode ImplementationModeValue { get; private set; } = ImplementationMode.Performance;
        public void SetImplementationMode(ImplementationMode mode) => ImplementationModeValue = mode;
        public Preview.ISurfaceProvider SurfaceProvider { get; } = new Surface();
        public MeteringPointFactory MeteringPointFactory { get; } = new PointFactory();
        public ViewPort GetViewPort(int targetRotation) => Width > 0 && Height > 0 ? new ViewPort(targetRotation) : null;
        public ViewPort ViewPort => GetViewPort(0);
        public ScaleTypeValue ScaleType { get; set; } = ScaleTypeValue.FillCenter;

        public sealed class ImplementationMode : Java.Lang.Object
        {
            ImplementationMode(string name) { Name = name; }
            public string Name { get; }
            public static readonly ImplementationMode Performance = new("PERFORMANCE"), Compatible = new("COMPATIBLE");
        }

        public sealed class ScaleTypeValue : Java.Lang.Object
        {
            ScaleTypeValue() { }
            public static readonly ScaleTypeValue FillCenter = new(), FitCenter = new();
        }

        sealed class Surface : Java.Lang.Object, Preview.ISurfaceProvider { }
        sealed class PointFactory : MeteringPointFactory { }
    }
}

namespace Android.Runtime
{
    /// <summary>
    /// Implements at run time a Java interface the app itself declares (its generated bindings: ICamera, IBarcodeScanner):
    /// each call goes to the target's public member of the same name and parameter count.
    /// </summary>
    public class JavaInterfaceProxy : DispatchProxy
    {
        object _target;

        public static object Create(string interfaceFullName, object target)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(interfaceFullName, false)).FirstOrDefault(t => t is { IsInterface: true });
            if (type == null) return target;
            var proxy = DispatchProxy.Create(type, typeof(JavaInterfaceProxy));
            ((JavaInterfaceProxy)proxy)._target = target;
            return proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var candidates = _target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == targetMethod.Name && m.GetParameters().Length == (args?.Length ?? 0)).ToList();
            var method = candidates.FirstOrDefault(m => m.GetParameters().Select(p => p.ParameterType).Zip(args ?? Array.Empty<object>(), (t, a) => a == null || t.IsInstanceOfType(a)).All(ok => ok));
            if (method != null)
            {
                try { return method.Invoke(_target, args); }
                catch (TargetInvocationException e) when (e.InnerException != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            var ret = targetMethod.ReturnType;
            return ret == typeof(void) || !ret.IsValueType ? null : Activator.CreateInstance(ret);
        }
    }
}
