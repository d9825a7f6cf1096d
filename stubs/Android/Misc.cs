// Stand-in for the Android platform (Mono.Android): Android.Views.Animations, Android.Animation, Android.Views.InputMethods,
// Android.Webkit, Android.Hardware.Camera2, Android.Media. Animations run to their end on the UI loop; the web view keeps
// the page it was asked to load; the soft keyboard is the device's typed input.
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Views.Animations
{
    public interface IInterpolator : ITimeInterpolator { }

    public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public AccelerateDecelerateInterpolator() { }
        public AccelerateDecelerateInterpolator(Context context, IAttributeSet attrs) { }
        public float GetInterpolation(float input) => (float)(Math.Cos((input + 1) * Math.PI) / 2.0 + 0.5);
    }

    public enum Dimension { Absolute = 0, RelativeToSelf = 1, RelativeToParent = 2 }

    public class Transformation : Java.Lang.Object
    {
        public Matrix Matrix { get; } = new();
        public float Alpha { get; set; } = 1f;
        public void Clear() { Matrix.Reset(); Alpha = 1f; }
    }

    /// <summary>A view animation: applied at its end state on the UI loop (after its start offset).</summary>
    public abstract class Animation : Java.Lang.Object
    {
        bool _cancelled;
        protected Animation() { }
        protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public long Duration { get; set; }
        public long StartOffset { get; set; }
        public bool FillAfter { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; }
        public IInterpolator Interpolator { get; set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        public void SetInterpolator(IInterpolator i) => Interpolator = i;

        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }
        public virtual bool WillChangeBounds() => true;
        public virtual void Initialize(int width, int height, int parentWidth, int parentHeight) { }
        public virtual void Cancel() { _cancelled = true; }
        public void Reset() { _cancelled = false; HasStarted = false; HasEnded = false; }
        /// <summary>
        /// Empty in this stub, so nothing runs from here and the animation plays only through
        /// StartOn; Android's Start marks the animation to begin on the next frame drawn.
        /// </summary>
        public void Start() { }

        /// <summary>
        /// Unlike Android, which steps the transformation frame by frame over Duration with the
        /// interpolator and RepeatCount, this stub posts one callback after StartOffset. That
        /// callback applies only the end state, at time 1. Example: with StartOffset 200 and
        /// Duration 500, both events fire about 200 ms after the call.
        /// </summary>
        internal void StartOn(View view)
        {
            _cancelled = false;
            Looper.MainLooper.Post(() =>
            {
                if (_cancelled) return;
                HasStarted = true;
                Initialize(view.Width, view.Height, (view.Parent as View)?.Width ?? 0, (view.Parent as View)?.Height ?? 0);
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
                ApplyTransformation(1f, new Transformation());
                HasEnded = true;
                AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
            }, StartOffset);
        }

        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
        public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
    }

    public enum RepeatMode { Restart = 1, Reverse = 2 }

    public class RotateAnimation : Animation
    {
        readonly float _to;
        View _view;
        /// <summary>
        /// Keeps only the end angle and overrides no ApplyTransformation, so the view is never
        /// rotated. Android rotates the transformation's matrix about the pivot.
        /// </summary>
        public RotateAnimation(float fromDegrees, float toDegrees) { _to = toDegrees; }
        public RotateAnimation(float fromDegrees, float toDegrees, float pivotX, float pivotY) : this(fromDegrees, toDegrees) { }
        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) : this(fromDegrees, toDegrees) { }
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { ToAlpha = toAlpha; }
        public float ToAlpha { get; }
    }

    public class TranslateAnimation : Animation
    {
        /// <summary>
        /// Both constructors ignore every argument and no ApplyTransformation is overridden, so the
        /// view does not move, unlike Android.
        /// </summary>
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue) { }
    }

    public class ScaleAnimation : Animation
    {
        /// <summary>
        /// Arguments are ignored and nothing is scaled, unlike Android, which scales the matrix
        /// about the pivot.
        /// </summary>
        public ScaleAnimation(float fromX, float toX, float fromY, float toY) { }
        public ScaleAnimation(float fromX, float toX, float fromY, float toY, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) { }
    }

    public class AnimationSet : Animation
    {
        public AnimationSet(bool shareInterpolator) { }
    }

    public class LayoutAnimationController : Java.Lang.Object
    {
        public LayoutAnimationController(Animation animation) { }
    }
}

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        protected readonly List<IAnimatorListener> Listeners = new();
        public virtual long Duration { get; set; }
        public long StartDelay { get; set; }
        public bool IsRunning { get; protected set; }
        public bool IsStarted { get; protected set; }
        public virtual Animator SetDuration(long duration) { Duration = duration; return this; }
        /// <summary>
        /// The value is ignored in this stub; Android stores it and uses it to shape each frame's
        /// fraction.
        /// </summary>
        public void SetInterpolator(Views.ITimeInterpolator value) { }
        public void AddListener(IAnimatorListener listener) => Listeners.Add(listener);
        public event EventHandler AnimationEnd;
        public event EventHandler AnimationStart;
        public event EventHandler AnimationCancel;
        public virtual void Start() { }
        public virtual void Cancel() { IsRunning = false; AnimationCancel?.Invoke(this, EventArgs.Empty); foreach (var l in Listeners.ToArray()) l.OnAnimationCancel(this); }
        public virtual void End() { }
        protected void RaiseStart() { AnimationStart?.Invoke(this, EventArgs.Empty); foreach (var l in Listeners.ToArray()) l.OnAnimationStart(this); }
        protected void RaiseEnd() { AnimationEnd?.Invoke(this, EventArgs.Empty); foreach (var l in Listeners.ToArray()) l.OnAnimationEnd(this); }

        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }

    /// <summary>Animates from the first to the last value: updates at the start and the end (on the UI loop).</summary>
    public class ValueAnimator : Animator
    {
        readonly List<IAnimatorUpdateListener> _updates = new();
        object[] _values = Array.Empty<object>();
        bool _cancelled;

        public static ValueAnimator OfInt(params int[] values) => new() { _values = values.Cast<object>().ToArray() };
        public static ValueAnimator OfFloat(params float[] values) => new() { _values = values.Cast<object>().ToArray() };
        public Java.Lang.Object AnimatedValue { get; private set; }
        public float AnimatedFraction { get; private set; }
        public void SetIntValues(params int[] values) => _values = values.Cast<object>().ToArray();
        public void SetFloatValues(params float[] values) => _values = values.Cast<object>().ToArray();
        public new ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public override void Start()
        {
            _cancelled = false;
            IsRunning = IsStarted = true;
            RaiseStart();
            Set(0, 0f);
            // Android sends updates every frame over Duration. This stub sends only the start
            // value at once and the end value after the capped duration plus StartDelay. Example:
            // Duration 300 and StartDelay 100 post the end after 50 + 100 = 150 ms.
            Looper.MainLooper.Post(() =>
            {
                if (_cancelled) return;
                Set(_values.Length - 1, 1f);
                IsRunning = IsStarted = false;
                RaiseEnd();
            }, Math.Min(Duration, 50) + StartDelay);
        }

        public override void Cancel() { _cancelled = true; base.Cancel(); }
        /// <summary>
        /// Sets only the final value: IsRunning stays true and no end event is raised, and the
        /// posted end still fires later. Android's End also finishes the animation and notifies end
        /// listeners.
        /// </summary>
        public override void End() { Set(_values.Length - 1, 1f); }

        void Set(int index, float fraction)
        {
            if (_values.Length == 0) return;
            AnimatedFraction = fraction;
            AnimatedValue = _values[Math.Max(0, index)] switch { int i => i, float f => f, _ => null };
            foreach (var u in _updates.ToArray()) u.OnAnimationUpdate(this);
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }

        public interface IAnimatorUpdateListener : IJavaObject { void OnAnimationUpdate(ValueAnimator animation); }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }
    }

    public class ObjectAnimator : ValueAnimator
    {
        /// <summary>
        /// Target and propertyName are ignored, so no property is ever set; Android writes each
        /// animated value to that property on the target.
        /// </summary>
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) { var a = new ObjectAnimator(); a.SetFloatValues(values); return a; }
        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values) { var a = new ObjectAnimator(); a.SetIntValues(values); return a; }
    }

    public class LayoutTransition : Java.Lang.Object
    {
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7, ImeNull = 0 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    [Flags] public enum ShowSoftInputFlags { None = 0, Implicit = 1, Forced = 2 }

    /// <summary>The soft keyboard: on this phone typing is the device's "type" command, so it only tracks whether it is shown.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsAcceptingText { get; private set; }
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { IsAcceptingText = false; return true; }
        public bool ShowSoftInput(View view, ShowFlags flags) { IsAcceptingText = true; return true; }
        public bool ShowSoftInput(View view, ShowSoftInputFlags flags) { IsAcceptingText = true; return true; }
    }
}

namespace Android.Webkit
{
    public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1, CompatibilityMode = 2 }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public MixedContentHandling MixedContentMode { get; set; }
    }

    public interface IWebResourceRequest : IJavaObject
    {
        Net.Uri Url { get; }
        bool IsForMainFrame { get; }
        string Method { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
    }

    /// <summary>A web view: keeps what it loads (URL or HTML), runs its client's page callbacks, keeps a history.</summary>
    public class WebView : Widget.FrameLayout
    {
        readonly List<string> _history = new();
        WebViewClient _client;

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new();
        public string Url => _history.LastOrDefault();
        public string Html { get; private set; }
        public string Title { get; private set; }
        public WebChromeClient WebChromeClient { get; private set; }
        public WebViewClient WebViewClient => _client;
        public void SetWebViewClient(WebViewClient client) => _client = client;
        public bool CanGoBack() => _history.Count > 1;
        public void GoBack() { if (_history.Count > 1) { _history.RemoveAt(_history.Count - 1); Html = null; Load(_history[^1], false); } }

        public void LoadUrl(string url) => Load(url, true);
        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => Load(url, true);

        internal void Load(string url, bool record)
        {
            Post(() =>
            {
                // Android does not call ShouldOverrideUrlLoading for loads the app starts with
                // LoadUrl. This stub calls it for every recorded load and drops the load when it
                // returns true.
                if (record && _client?.ShouldOverrideUrlLoading(this, new Request(url)) == true) return;
                if (record) { _history.Add(url); Html = null; }
                _client?.OnPageStarted(this, url, null);
                _client?.OnPageFinished(this, url);
                WebChromeClient?.OnProgressChanged(this, 100);
            });
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Html = data;
            var url = historyUrl ?? baseUrl ?? "about:blank";
            _history.Add(url);
            Post(() => { _client?.OnPageStarted(this, url, null); _client?.OnPageFinished(this, url); });
        }

        public int InitialScale { get; private set; }
        public void SetInitialScale(int scaleInPercent) => InitialScale = scaleInPercent;

        sealed class Request : Java.Lang.Object, IWebResourceRequest
        {
            public Request(string url) { Url = Net.Uri.Parse(url); }
            public Net.Uri Url { get; }
            public bool IsForMainFrame => true;
            public string Method => "GET";
        }
    }

    public class CookieManager : Java.Lang.Object
    {
        static readonly CookieManager Inst = new();
        public static CookieManager Instance => Inst;
        public void Flush() { }
    }
}

namespace Android.Hardware.Camera2
{
    public enum LensFacing { Front = 0, Back = 1, External = 2 }

    public class CameraCharacteristics : Java.Lang.Object
    {
        readonly Dictionary<string, Java.Lang.Object> _values;
        internal CameraCharacteristics(Dictionary<string, Java.Lang.Object> values) { _values = values; }

        public sealed class Key : Java.Lang.Object
        {
            internal Key(string name) { Name = name; }
            public string Name { get; }
        }

        public static Key LensFacing { get; } = new("android.lens.facing");
        public static Key ScalerAvailableMaxDigitalZoom { get; } = new("android.scaler.availableMaxDigitalZoom");
        public Java.Lang.Object Get(Key key) => _values.TryGetValue(key.Name, out var v) ? v : null;
    }

    /// <summary>The phone has one back camera (id "0").</summary>
    public class CameraManager : Java.Lang.Object
    {
        public string[] GetCameraIdList() => new[] { "0" };

        /// <summary>
        /// Any id gives the back camera here; Android throws for an id it does not know.
        /// </summary>
        public CameraCharacteristics GetCameraCharacteristics(string cameraId) => new(new Dictionary<string, Java.Lang.Object>
        {
            [CameraCharacteristics.LensFacing.Name] = new Java.Lang.Integer((int)Camera2.LensFacing.Back),
            [CameraCharacteristics.ScalerAvailableMaxDigitalZoom.Name] = new Java.Lang.Float(8f)
        });
    }
}

namespace Android.Media
{
    /// <summary>A camera frame. What the camera sees (a code held in front of it) travels with the frame.</summary>
    public class Image : Java.Lang.Object
    {
        public Image(int width, int height, string content) { Width = width; Height = height; Content = content; }
        public int Width { get; }
        public int Height { get; }
        public int Format => 35;
        public long Timestamp { get; } = Environment.TickCount64;
        internal string Content { get; }
        public void Close() { }
    }
}
