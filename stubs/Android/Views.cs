// Stand-in for the Android platform (Mono.Android): Android.Views - View and ViewGroup (keep what is set on them, raise
// their events), Window, menus, input events, and the small animation/observer types views hand out.
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17,
        Start = 8388611, End = 8388613, FillHorizontal = 7, FillVertical = 112, Fill = 119, ClipHorizontal = 8, ClipVertical = 128
    }

    public static class Gravity
    {
        public const int Top = 48, Bottom = 80, Left = 3, Right = 5, Center = 17, CenterVertical = 16, CenterHorizontal = 1, Start = 8388611, End = 8388613, NoGravity = 0;
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5,
        AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 2, NotFocusable = 8, NotTouchable = 16, KeepScreenOn = 128, LayoutNoLimits = 512, Fullscreen = 1024, ForceNotFullscreen = 2048,
        Secure = 8192, TranslucentStatus = 67108864, TranslucentNavigation = 134217728, DrawsSystemBarBackgrounds = int.MinValue
    }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0, LowProfile = 1, HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutHideNavigation = 512, LayoutFullscreen = 1024,
        Immersive = 2048, ImmersiveSticky = 4096, LightStatusBar = 8192
    }

    [Flags]
    public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

    public enum LayerType { None = 0, Software = 1, Hardware = 2 }
    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }
    public enum MeasureSpecMode { Unspecified = 0, AtMost = int.MinValue, Exactly = 1073741824 }
    public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }
    public enum ImportantForAccessibility { Auto = 0, Yes = 1, No = 2, NoHideDescendants = 4 }
    public enum LayoutDirection { Ltr = 0, Rtl = 1, Inherit = 2, Locale = 3 }
    public enum OverScrollMode { Always = 0, IfContentScrolls = 1, Never = 2 }

    public static class MeasureSpec
    {
        public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
        public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestLayout();
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public interface IViewManager : IJavaObject
    {
        void AddView(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
    }

    public class View : Java.Lang.Object
    {
        Context _context;
        ViewStates _visibility = ViewStates.Visible;
        ViewGroup.LayoutParams _layoutParams;
        ViewTreeObserver _observer;
        Dictionary<int, Java.Lang.Object> _keyedTags;
        int _width = -1, _height = -1;
        IOnClickListener _clickListener;
        IOnTouchListener _touchListener;
        IOnScrollChangeListener _scrollChangeListener;

        public View(Context context) { _context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { Attributes = attrs; }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal IAttributeSet Attributes { get; }
        internal void AttachContext(Context context) { _context ??= context; }

        public Context Context => _context;
        public Resources Resources => Resources.Current;
        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);
        public virtual int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public void SetTag(int key, Java.Lang.Object tag) => (_keyedTags ??= new())[key] = tag;

        public virtual ViewStates Visibility
        {
            get => _visibility;
            // Only this view's OnVisibilityChanged runs; Android also notifies the descendants and
            // requests a new layout.
            set { if (_visibility == value) return; _visibility = value; OnVisibilityChanged(this, value); }
        }

        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public virtual bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Selected { get; set; }
        public bool IsFocused => Focused;
        internal bool Focused;
        public bool HasFocus => Focused || (this is ViewGroup g && g.Children.Any(c => c.HasFocus));
        public bool IsShown => Visibility == ViewStates.Visible && (Parent is not View p || p.IsShown);
        public bool IsAttachedToWindow => RootView is DecorView;
        public bool IsLaidOut => IsAttachedToWindow;
        public string ContentDescription { get; set; }
        public float Alpha { get; set; } = 1f;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float TranslationZ { get; set; }
        public float Elevation { get; set; }
        public float Rotation { get; set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public int ScrollX { get; set; }
        public int ScrollY { get; set; }
        public bool NestedScrollingEnabled { get; set; } = true;
        public OverScrollMode OverScrollMode { get; set; }
        public ImportantForAccessibility ImportantForAccessibility { get; set; }
        public LayoutDirection LayoutDirection { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
        public ColorStateList BackgroundTintList { get; set; }
        public Animations.Animation Animation { get; private set; }
        public LayerType LayerType { get; private set; }
        public virtual Drawable Background { get; set; }
        public Drawable Foreground { get; set; }
        /// <summary>
        /// A new identity matrix on each read, ignoring rotation, scale and translation; Android's
        /// matrix reflects those properties.
        /// </summary>
        public Matrix Matrix => new();

        public virtual ViewGroup.LayoutParams LayoutParameters
        {
            get => _layoutParams;
            set => _layoutParams = value;
        }

        public IViewParent Parent { get; internal set; }

        /// <summary>The token of the window the view is attached to (null when detached).</summary>
        public IBinder WindowToken => RootView as DecorView;

        public View RootView
        {
            get
            {
                var v = this;
                while (v.Parent is View p) v = p;
                return v;
            }
        }

        // ---- geometry: a plain layout (match_parent takes the parent's size, exact sizes as given) ----
        public int Width => _width >= 0 ? _width : ComputeSize(true);
        /// <summary>
        /// Without a layout call, the size comes straight from the layout params, so a match_parent
        /// view has its parent's size at once. On Android, Width and Height stay 0 until a layout
        /// pass runs.
        /// </summary>
        public int Height => _height >= 0 ? _height : ComputeSize(false);
        public int MeasuredWidth => Width;
        public int MeasuredHeight => Height;
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get => Left + Width; set => _width = Math.Max(0, value - Left); }
        public int Bottom { get => Top + Height; set => _height = Math.Max(0, value - Top); }
        public float X { get => Left + TranslationX; set => TranslationX = value - Left; }
        public float Y { get => Top + TranslationY; set => TranslationY = value - Top; }
        public float Z { get => Elevation + TranslationZ; set => TranslationZ = value - Elevation; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        int ComputeSize(bool width)
        {
            var lp = _layoutParams;
            var size = lp == null ? ViewGroup.LayoutParams.MatchParent : width ? lp.Width : lp.Height;
            if (size >= 0) return size;
            if (size == ViewGroup.LayoutParams.MatchParent)
            {
                if (Parent is View p) return Math.Max(0, width ? p.Width - p.PaddingLeft - p.PaddingRight : p.Height - p.PaddingTop - p.PaddingBottom);
                var m = Resources.Current.DisplayMetrics;
                return width ? m.WidthPixels : m.HeightPixels;
            }
            return Visibility == ViewStates.Gone ? 0 : width ? WrapWidth() : WrapHeight();
        }

        internal virtual int WrapWidth() => Parent is View p ? Math.Max(0, p.Width / 2) : 0;
        /// <summary>
        /// Wrap-content sizes are fixed guesses here, half the parent's width and 48 dp in height,
        /// e.g. 144 pixels at density 3. Android measures the content.
        /// </summary>
        internal virtual int WrapHeight() => (int)(48 * Resources.Current.DisplayMetrics.Density);

        public void SetX(float x) => X = x;
        public void SetY(float y) => Y = y;
        public float GetX() => X;
        public float GetY() => Y;
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        /// <summary>
        /// OnSizeChanged is never called and changed is always true; Android calls OnSizeChanged
        /// when the frame size changes.
        /// </summary>
        public void Layout(int l, int t, int r, int b) { Left = l; Top = t; _width = r - l; _height = b - t; OnLayout(true, l, t, r, b); }
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        /// <summary>
        /// The default does nothing, so Measure leaves the size as it was; Android's default sets a
        /// measured size from the specs and the suggested minimum.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { _width = measuredWidth; _height = measuredHeight; }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        /// <summary>
        /// Does nothing here, whereas Android schedules a new measure and layout pass.
        /// </summary>
        public virtual void RequestLayout() { }
        public void GetLocationInWindow(int[] outLocation) { GetLocationOnScreen(outLocation); }

        public void GetLocationOnScreen(int[] outLocation)
        {
            float x = 0, y = 0;
            // Sums each ancestor's X and Y without subtracting scroll offsets, while Android
            // accounts for the parents' ScrollX and ScrollY.
            for (var v = this; v != null; v = v.Parent as View) { x += v.X; y += v.Y; }
            outLocation[0] = (int)x;
            outLocation[1] = (int)y;
        }

        public virtual bool CanScrollVertically(int direction) => false;
        public virtual bool CanScrollHorizontally(int direction) => false;
        /// <summary>
        /// No scroll event or OnScrollChanged is raised here, unlike Android's ScrollTo.
        /// </summary>
        public void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }

        // ---- drawing ----
        public virtual void Draw(Canvas canvas) { OnDraw(canvas); DispatchDraw(canvas); }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void DispatchDraw(Canvas canvas) { }
        /// <summary>
        /// The paint argument is ignored.
        /// </summary>
        public void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;
        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public virtual void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Context?.Resources.GetDrawable(resid) ?? Resources.Current.GetDrawable(resid);
        public virtual void SetBackgroundDrawable(Drawable background) => Background = background;
        public void SetElevation(float elevation) => Elevation = elevation;

        // ---- animation ----
        public void StartAnimation(Animations.Animation animation)
        {
            Animation = animation;
            animation?.StartOn(this);
        }

        /// <summary>
        /// A new animator on each call; Android returns the same animator for a view.
        /// </summary>
        public ViewPropertyAnimator Animate() => new(this);

        // ---- focus ----
        public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);
        public virtual bool RequestFocus(FocusSearchDirection direction)
        {
            // Only this view's own visibility is checked, so a view that is not focusable or that
            // has a hidden parent still takes focus. Android refuses focus to such views.
            if (Visibility != ViewStates.Visible) return false;
            if (RootView is DecorView decor) decor.SetFocus(this);
            else SetFocused(true);
            return true;
        }
        public virtual bool RequestFocus(FocusSearchDirection direction, Rect previouslyFocusedRect) => RequestFocus(direction);

        public virtual void ClearFocus()
        {
            if (RootView is DecorView decor && decor.Focus == this) decor.SetFocus(null);
            else SetFocused(false);
        }

        internal void SetFocused(bool focused)
        {
            if (Focused == focused) return;
            Focused = focused;
            OnFocusChanged(focused, FocusSearchDirection.Down, null);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(focused));
        }

        /// <summary>
        /// Called here with Down as the direction and a null rectangle, whatever caused the change.
        /// </summary>
        protected virtual void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect) { }
        public virtual View FindFocus() => Focused ? this : null;
        public virtual IList<View> GetFocusables([GeneratedEnum] FocusSearchDirection direction) => Focusable ? new List<View> { this } : new List<View>();

        // ---- finding views ----
        public View FindViewById(int id) => FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;
        public T RequireViewById<T>(int id) where T : View => FindViewById<T>(id) ?? throw new Java.Lang.IllegalArgumentException("ID does not reference a View inside this View");
        internal virtual View FindViewTraversal(int id) => Id == id && id != -1 ? this : null;
        internal virtual View FindWithTag(Java.Lang.Object tag) => Equals(Tag, tag) ? this : null;

        // ---- posting work ----
        public bool Post(Action action) { Looper.MainLooper.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable action) { Looper.MainLooper.Post(action.Run); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Looper.MainLooper.Post(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) { Looper.MainLooper.Post(action.Run, delayMillis); return true; }
        public bool RemoveCallbacks(Action action) { Looper.MainLooper.Remove(action); return true; }

        public ViewTreeObserver ViewTreeObserver => RootView is var r && r != this ? r.ViewTreeObserver : _observer ??= new ViewTreeObserver(this);

        // ---- listeners and events ----
        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public interface IOnLongClickListener : IJavaObject { bool OnLongClick(View v); }
        public interface IOnTouchListener : IJavaObject { bool OnTouch(View v, MotionEvent e); }
        public interface IOnFocusChangeListener : IJavaObject { void OnFocusChange(View v, bool hasFocus); }
        public interface IOnKeyListener : IJavaObject { bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e); }
        public interface IOnScrollChangeListener : IJavaObject { void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY); }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;
        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;
        public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;

        public virtual void SetOnClickListener(IOnClickListener l) { _clickListener = l; if (l != null) Clickable = true; }
        public void SetOnTouchListener(IOnTouchListener l) => _touchListener = l;
        public void SetOnScrollChangeListener(IOnScrollChangeListener l) => _scrollChangeListener = l;

        internal bool HasClickHandlers => Click != null || _clickListener != null;
        internal bool HasTouchHandlers => Touch != null || _touchListener != null;

        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            var handled = false;
            if (_clickListener != null) { _clickListener.OnClick(this); handled = true; }
            if (Click != null) { Click(this, EventArgs.Empty); handled = true; }
            return handled;
        }

        public virtual bool PerformLongClick()
        {
            if (!Enabled) return false;
            if (LongClick != null) { var a = new LongClickEventArgs(true); LongClick(this, a); return a.Handled; }
            return false;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (_touchListener != null && Enabled && _touchListener.OnTouch(this, e)) return true;
            if (Touch != null && Enabled) { var a = new TouchEventArgs(true, e); Touch(this, a); if (a.Handled) return true; }
            return OnTouchEvent(e);
        }

        /// <summary>
        /// Always false here; Android's default consumes touches on clickable views and performs
        /// the click when the finger lifts.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        internal bool DispatchKey(Keycode code, KeyEvent e)
        {
            if (KeyPress != null) { var a = new KeyEventArgs(true, code, e); KeyPress(this, a); if (a.Handled) return true; }
            return e.Action == KeyEventActions.Down ? OnKeyDown(code, e) : OnKeyUp(code, e);
        }

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyPreIme([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual bool DispatchKeyEvent(KeyEvent e) => DispatchKey(e.KeyCode, e);

        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        protected virtual void OnFinishInflate() { }
        protected virtual void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility) { }
        protected virtual void OnWindowVisibilityChanged([GeneratedEnum] ViewStates visibility) { }
        public virtual void OnWindowFocusChanged(bool hasWindowFocus) { }
        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt) { }
        protected virtual IParcelable OnSaveInstanceState() => null;
        protected virtual void OnRestoreInstanceState(IParcelable state) { }

        internal void PerformFinishInflate() => OnFinishInflate();

        internal virtual void DispatchAttached()
        {
            OnAttachedToWindow();
            ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this));
        }

        internal virtual void DispatchDetached()
        {
            if (Focused) SetFocused(false);
            OnDetachedFromWindow();
            ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs(this));
        }

        internal void RaiseScrollChanged(int x, int y, int oldX, int oldY)
        {
            OnScrollChanged(x, y, oldX, oldY);
            ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, x, y, oldX, oldY));
            _scrollChangeListener?.OnScrollChange(this, x, y, oldX, oldY);
        }

        public void BringToFront() { if (Parent is ViewGroup g) { g.Children.Remove(this); g.Children.Add(this); } }
        public override string ToString() => GetType().Name + (Id != -1 ? "#" + Id : "");

        public class LongClickEventArgs : EventArgs { public LongClickEventArgs(bool handled) { Handled = handled; } public bool Handled { get; set; } }
        public class TouchEventArgs : EventArgs { public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; } public bool Handled { get; set; } public MotionEvent Event { get; } }
        public class FocusChangeEventArgs : EventArgs { public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; } public bool HasFocus { get; } }
        public class KeyEventArgs : EventArgs { public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; } public bool Handled { get; set; } public Keycode KeyCode { get; } public KeyEvent Event { get; } }
        public class ViewAttachedToWindowEventArgs : EventArgs { public ViewAttachedToWindowEventArgs(View v) { AttachedView = v; } public View AttachedView { get; } }
        public class ViewDetachedFromWindowEventArgs : EventArgs { public ViewDetachedFromWindowEventArgs(View v) { DetachedView = v; } public View DetachedView { get; } }
        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(View v, int x, int y, int ox, int oy) { V = v; ScrollX = x; ScrollY = y; OldScrollX = ox; OldScrollY = oy; }
            public View V { get; }
            public int ScrollX { get; }
            public int ScrollY { get; }
            public int OldScrollX { get; }
            public int OldScrollY { get; }
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => Views.MeasureSpec.MakeMeasureSpec(size, mode);
            public static int GetSize(int measureSpec) => Views.MeasureSpec.GetSize(measureSpec);
            public static MeasureSpecMode GetMode(int measureSpec) => Views.MeasureSpec.GetMode(measureSpec);
        }
    }

    public abstract class ViewOutlineProvider : Java.Lang.Object
    {
        public static ViewOutlineProvider Background { get; } = new Plain();
        public static ViewOutlineProvider Bounds { get; } = new Plain();
        public abstract void GetOutline(View view, Outline outline);
        sealed class Plain : ViewOutlineProvider { public override void GetOutline(View view, Outline outline) { } }
    }

    public class ViewGroup : View, IViewParent, IViewManager
    {
        internal readonly List<View> Children = new();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => Children.Count;
        public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;
        public DescendantFocusability DescendantFocusability { get; set; }
        public Android.Animation.LayoutTransition LayoutTransition { get; set; }
        IViewParent IViewParent.Parent => Parent;
        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public event EventHandler<ChildViewAddedEventArgs> ChildViewAdded;
        public event EventHandler<ChildViewRemovedEventArgs> ChildViewRemoved;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null) throw new Java.Lang.IllegalArgumentException("Cannot add a null child view to a ViewGroup");
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params is var p && p != null && CheckLayoutParams(p) ? p : GenerateLayoutParams(@params);
            if (index < 0 || index > Children.Count) Children.Add(child); else Children.Insert(index, child);
            child.Parent = this;
            OnViewAdded(child);
            ChildViewAdded?.Invoke(this, new ChildViewAddedEventArgs(this, child));
            if (IsAttachedToWindow) child.DispatchAttached();
        }

        void IViewManager.AddView(View view, LayoutParams @params) => AddView(view, @params);

        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new(LayoutParams.WrapContent, LayoutParams.WrapContent);
        protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => p ?? GenerateDefaultLayoutParams();
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => Views.LayoutInflater.ReadLayoutParams(this, attrs);

        public virtual void OnViewAdded(View child) { }
        public virtual void OnViewRemoved(View child) { }

        public virtual void RemoveView(View view)
        {
            var i = Children.IndexOf(view);
            if (i >= 0) RemoveViewAt(i);
        }

        public virtual void RemoveViewAt(int index)
        {
            var child = Children[index];
            var attached = IsAttachedToWindow;
            if (attached) child.DispatchDetached();
            Children.RemoveAt(index);
            child.Parent = null;
            OnViewRemoved(child);
            ChildViewRemoved?.Invoke(this, new ChildViewRemovedEventArgs(this, child));
        }

        public virtual void RemoveAllViews() { for (var i = Children.Count - 1; i >= 0; i--) RemoveViewAt(i); }
        /// <summary>
        /// Both do nothing, whereas Android measures the children against the parent's specs.
        /// </summary>
        protected void MeasureChild(View child, int parentWidthMeasureSpec, int parentHeightMeasureSpec) { }
        protected void MeasureChildren(int widthMeasureSpec, int heightMeasureSpec) { }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id && id != -1) return this;
            foreach (var c in Children.ToArray())
            {
                var v = c.FindViewTraversal(id);
                if (v != null) return v;
            }
            return null;
        }

        internal override View FindWithTag(Java.Lang.Object tag)
        {
            if (Equals(Tag, tag)) return this;
            foreach (var c in Children.ToArray())
            {
                var v = c.FindWithTag(tag);
                if (v != null) return v;
            }
            return null;
        }

        public override View FindFocus() => Focused ? this : Children.Select(c => c.FindFocus()).FirstOrDefault(f => f != null);

        public override IList<View> GetFocusables(FocusSearchDirection direction)
        {
            var list = base.GetFocusables(direction).ToList();
            foreach (var c in Children) if (c.Visibility == ViewStates.Visible) list.AddRange(c.GetFocusables(direction));
            return list;
        }

        protected virtual bool OnRequestFocusInDescendants(int direction, Rect previouslyFocusedRect) =>
            Children.Any(c => c.Visibility == ViewStates.Visible && (c.Focusable || c is ViewGroup) && c.RequestFocus((FocusSearchDirection)direction, previouslyFocusedRect));

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Touches are never passed to children here; Android hit-tests the children before
            // handling the event itself.
            if (OnInterceptTouchEvent(e)) return OnTouchEvent(e);
            return base.DispatchTouchEvent(e);
        }

        internal override void DispatchAttached()
        {
            base.DispatchAttached();
            foreach (var c in Children.ToArray()) c.DispatchAttached();
        }

        internal override void DispatchDetached()
        {
            foreach (var c in Children.ToArray()) c.DispatchDetached();
            base.DispatchDetached();
        }

        public class ChildViewAddedEventArgs : EventArgs { public ChildViewAddedEventArgs(View parent, View child) { Parent = parent; Child = child; } public View Parent { get; } public View Child { get; } }
        public class ChildViewRemovedEventArgs : EventArgs { public ChildViewRemovedEventArgs(View parent, View child) { Parent = parent; Child = child; } public View Parent { get; } public View Child { get; } }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { Width = source?.Width ?? WrapContent; Height = source?.Height ?? WrapContent; }
            public LayoutParams(Context c, IAttributeSet attrs) { var p = Views.LayoutInflater.ReadSize(attrs); Width = p.w; Height = p.h; }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) { LeftMargin = m.LeftMargin; TopMargin = m.TopMargin; RightMargin = m.RightMargin; BottomMargin = m.BottomMargin; }
            }
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected MarginLayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public int MarginStart { get => LeftMargin; set => LeftMargin = value; }
            public int MarginEnd { get => RightMargin; set => RightMargin = value; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    /// <summary>The root of an activity's or dialog's views; it keeps the focused view.</summary>
    public sealed class DecorView : Widget.FrameLayout, IBinder
    {
        internal DecorView(Context context) : base(context) { }
        internal View Focus { get; private set; }

        internal void SetFocus(View view)
        {
            if (Focus == view) return;
            var old = Focus;
            Focus = view;
            old?.SetFocused(false);
            view?.SetFocused(true);
            ViewTreeObserver.RaiseGlobalFocusChange(old, view);
        }
    }

    public class Window : Java.Lang.Object
    {
        readonly DecorView _decor;
        readonly Widget.FrameLayout _content;

        internal Window(Activity activity, App.Dialog dialog = null)
        {
            var context = (Context)activity ?? dialog?.Context ?? Application.Context;
            _decor = new DecorView(context);
            _content = new Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            _decor.AddView(_content, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public View DecorView => _decor;
        internal ViewGroup Content => _content;
        public Context Context => _decor.Context;
        public WindowManagerLayoutParams Attributes { get; set; } = new();
        public Color StatusBarColor { get; set; }
        public SoftInput SoftInputMode { get; private set; }
        public WindowManagerFlags Flags { get; private set; }
        public View CurrentFocus => _decor.FindFocus();

        internal void SetContentView(View view)
        {
            _content.RemoveAllViews();
            if (view != null) _content.AddView(view, view.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetBackgroundDrawable(Drawable drawable) => _decor.Background = drawable;
        /// <summary>
        /// Window flags, soft input mode and status bar colour are only stored and change nothing
        /// on screen.
        /// </summary>
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void SetStatusBarColor(Color color) => StatusBarColor = color;
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
        public View FindViewById(int id) => _decor.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => _decor.FindViewById<T>(id);
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public GravityFlags Gravity { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public WindowManagerFlags Flags { get; set; }
        public SoftInput SoftInputMode { get; set; }
        public float ScreenBrightness { get; set; } = -1f;
    }

    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
    }

    public class WindowManager : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManager Instance = new();
        public Display DefaultDisplay { get; } = new();
        /// <summary>
        /// Both calls do nothing; Android adds or removes a separate window.
        /// </summary>
        public void AddView(View view, ViewGroup.LayoutParams @params) { }
        public void RemoveView(View view) { }
    }

    public class Display : Java.Lang.Object
    {
        public void GetSize(Point outSize) { var m = Resources.Current.DisplayMetrics; outSize.X = m.WidthPixels; outSize.Y = m.HeightPixels; }
        public void GetRealSize(Point outSize) => GetSize(outSize);
        /// <summary>
        /// Always reports the upright rotation.
        /// </summary>
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
    }

    public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1, Rotation180 = 2, Rotation270 = 3 }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() : base(null) { }
        public ContextThemeWrapper(Context @base, int themeResId) : base(@base) { ThemeResId = themeResId; }
        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int ThemeResId { get; }
    }

    /// <summary>Keeps the global-layout and focus listeners of a window; the UI loop raises global layout after changes.</summary>
    public class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> _layout = new();
        readonly List<IOnGlobalFocusChangeListener> _focus = new();
        readonly List<IOnPreDrawListener> _preDraw = new();
        readonly View _root;

        internal ViewTreeObserver(View root) { _root = root; }

        public interface IOnGlobalLayoutListener : IJavaObject { void OnGlobalLayout(); }
        public interface IOnGlobalFocusChangeListener : IJavaObject { void OnGlobalFocusChanged(View oldFocus, View newFocus); }
        public interface IOnPreDrawListener : IJavaObject { bool OnPreDraw(); }

        public event EventHandler GlobalLayout;

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            _layout.Add(listener);
            // The listener runs once on the next turn of the main looper if it is still
            // registered, while Android calls it after each layout pass and never just on
            // registration.
            Looper.MainLooper.Post(() => { if (_layout.Contains(listener)) listener.OnGlobalLayout(); });
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _layout.Remove(listener);

        internal void RaiseGlobalLayout()
        {
            foreach (var l in _layout.ToArray()) l.OnGlobalLayout();
            GlobalLayout?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseGlobalFocusChange(View oldFocus, View newFocus)
        {
            foreach (var l in _focus.ToArray()) l.OnGlobalFocusChanged(oldFocus, newFocus);
        }
    }

    /// <summary>Property animations end at once: the target values are set when the animation starts.</summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View _view;
        readonly List<Action> _changes = new();
        long _duration, _delay;
        Action _endAction, _startAction;

        internal ViewPropertyAnimator(View view) { _view = view; }

        public ViewPropertyAnimator Alpha(float value) { _changes.Add(() => _view.Alpha = value); return this; }
        public ViewPropertyAnimator TranslationX(float value) { _changes.Add(() => _view.TranslationX = value); return this; }
        public ViewPropertyAnimator TranslationY(float value) { _changes.Add(() => _view.TranslationY = value); return this; }
        public ViewPropertyAnimator TranslationZ(float value) { _changes.Add(() => _view.TranslationZ = value); return this; }
        public ViewPropertyAnimator X(float value) { _changes.Add(() => _view.X = value); return this; }
        public ViewPropertyAnimator Y(float value) { _changes.Add(() => _view.Y = value); return this; }
        public ViewPropertyAnimator ScaleX(float value) { _changes.Add(() => _view.ScaleX = value); return this; }
        public ViewPropertyAnimator ScaleY(float value) { _changes.Add(() => _view.ScaleY = value); return this; }
        public ViewPropertyAnimator Rotation(float value) { _changes.Add(() => _view.Rotation = value); return this; }
        /// <summary>
        /// The duration is stored but never used, and the interpolator is ignored: after the delay,
        /// every queued value is set at once.
        /// </summary>
        public ViewPropertyAnimator SetDuration(long duration) { _duration = duration; return this; }
        public ViewPropertyAnimator SetStartDelay(long delay) { _delay = delay; return this; }
        public ViewPropertyAnimator SetInterpolator(ITimeInterpolator interpolator) => this;
        public ViewPropertyAnimator WithEndAction(Action action) { _endAction = action; return this; }
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable) { _endAction = runnable.Run; return this; }
        /// <summary>
        /// Clears only changes not yet handed to Start; changes already posted still apply.
        /// </summary>
        public void Cancel() => _changes.Clear();

        public void Start()
        {
            var changes = _changes.ToList();
            Looper.MainLooper.Post(() =>
            {
                _startAction?.Invoke();
                foreach (var c in changes) c();
                _endAction?.Invoke();
            }, _delay);
        }
    }

    public interface ITimeInterpolator : IJavaObject { float GetInterpolation(float input); }

    // ---- input events ----
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, Mask = 255 }

    public class MotionEvent : Java.Lang.Object
    {
        readonly float _x, _y;
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; _x = x; _y = y; EventTime = Environment.TickCount64; DownTime = EventTime; }
        public MotionEventActions Action { get; set; }
        public float RawX => _x;
        public float GetX() => _x;
        public float GetY() => _y;
        /// <summary>
        /// A single pointer: the index is ignored and every pointer reports the same position.
        /// </summary>
        public float GetX(int pointerIndex) => _x;
        public float GetY(int pointerIndex) => _y;
        public long EventTime { get; }
        public long DownTime { get; }
        public void Recycle() { }
    }

    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }

    public enum Keycode
    {
        Unknown = 0, Back = 4, Num0 = 7, Num1 = 8, Num2 = 9, Num3 = 10, Num4 = 11, Num5 = 12, Num6 = 13, Num7 = 14, Num8 = 15, Num9 = 16,
        DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, DpadCenter = 23, Tab = 61, Space = 62, Enter = 66, Del = 67, Menu = 82, Search = 84,
        Escape = 111, NumpadEnter = 160
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        /// <summary>
        /// Fixed values: the repeat count is 0, tracking is always on and there is no dispatcher
        /// state, while Android reports the event's real values.
        /// </summary>
        public int RepeatCount => 0;
        public bool IsCanceled => false;
        public bool IsTracking => true;
        public KeyEvent.DispatcherState State => null;
        public void StartTracking() { }

        public class DispatcherState : Java.Lang.Object
        {
            public void StartTracking(KeyEvent e, Java.Lang.Object target) { }
            public bool IsTracking(KeyEvent e) => true;
        }
    }

    // ---- menus ----
    public interface IMenu : IJavaObject
    {
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        bool HasVisibleItems { get; }
        void Clear();
        void RemoveItem(int id);
        void SetGroupVisible(int group, bool visible);
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        string Title { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool isChecked);
        IMenuItem SetTitle(string title);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);
        Drawable Icon { get; }
        View ActionView { get; }
    }

    public interface IMenuItemOnMenuItemClickListener : IJavaObject { bool OnMenuItemClick(IMenuItem item); }

    public interface IMenuInflater : IJavaObject { void Inflate(int menuRes, IMenu menu); }

    /// <summary>A menu: items kept in order; the device lists and taps them.</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new();
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title) => Add(groupId, itemId, order, title?.ToString());
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var i = new MenuItem(itemId, groupId, order, title); Items.Add(i); return i; }
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem GetItem(int index) => Items[index];
        public int Size() => Items.Count;
        public bool HasVisibleItems => Items.Any(i => i.IsVisible);
        public void Clear() => Items.Clear();
        public void RemoveItem(int id) => Items.RemoveAll(i => i.ItemId == id);
        public void SetGroupVisible(int group, bool visible) { foreach (var i in Items.Where(i => i.GroupId == group)) i.SetVisible(visible); }
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal MenuItem(int id, int groupId, int order, string title) { ItemId = id; GroupId = groupId; Order = order; Title = title; }
        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public string Title { get; private set; }
        public Java.Lang.ICharSequence TitleFormatted => Title == null ? null : new Java.Lang.String(Title);
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public Drawable Icon { get; private set; }
        /// <summary>
        /// Always null, even when Android would give the item's action view.
        /// </summary>
        public View ActionView => null;
        internal IMenuItemOnMenuItemClickListener ClickListener;
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool isChecked) { IsChecked = isChecked; return this; }
        public IMenuItem SetTitle(string title) { Title = title; return this; }
        /// <summary>
        /// The icon is looked up in the current resources and not in the context the menu came
        /// from.
        /// </summary>
        public IMenuItem SetIcon(int iconRes) { Icon = Resources.Current.GetDrawable(iconRes); return this; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener l) { ClickListener = l; return this; }
    }

    /// <summary>Reads res/menu/&lt;name&gt;.xml into a menu.</summary>
    public class MenuInflater : Java.Lang.Object, IMenuInflater
    {
        public MenuInflater(Context context) { }

        public void Inflate(int menuRes, IMenu menu)
        {
            var doc = Content.Res.ResourceTable.Layout(menuRes, out _);
            if (doc == null) return;
            var order = 0;
            foreach (var item in doc.Root!.Descendants().Where(e => e.Name.LocalName == "item"))
            {
                // Only item elements are read, each with group 0 and an order from its position,
                // and icons, groups, checkable state and submenus are ignored. Android gives items
                // inside a group that group's id.
                string A(string n) => item.Attributes().FirstOrDefault(a => a.Name.LocalName == n)?.Value;
                var id = A("id") is { } idRef ? Content.Res.ResourceTable.IdOfReference(idRef) ?? 0 : 0;
                var title = Content.Res.ResourceTable.ResolveString(A("title"));
                var mi = menu.Add(0, id, order++, title);
                if (A("visible") == "false") mi.SetVisible(false);
                if (A("enabled") == "false") mi.SetEnabled(false);
            }
        }
    }

    /// <summary>Reports the device's rotation in degrees: the phone stands upright (0) and reports that once enabled.</summary>
    public abstract class OrientationEventListener : Java.Lang.Object
    {
        public const int OrientationUnknown = -1;
        bool _enabled;

        protected OrientationEventListener(Context context) { }
        protected OrientationEventListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract void OnOrientationChanged(int orientation);

        public virtual void Enable()
        {
            if (_enabled) return;
            _enabled = true;
            // Reports 0 once, on the next loop turn after enabling; Android reports changes from
            // the sensor for as long as the listener stays enabled.
            Looper.MainLooper.Post(() => { if (_enabled) OnOrientationChanged(0); });
        }

        public virtual void Disable() => _enabled = false;
    }

    public class ScaleGestureDetector : Java.Lang.Object
    {
        readonly IOnScaleGestureListener _listener;
        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener) { _listener = listener; }
        public float ScaleFactor { get; private set; } = 1f;
        /// <summary>
        /// The listener is never called and the scale factor stays 1, though the event is reported
        /// as handled.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e) => true;

        public interface IOnScaleGestureListener : IJavaObject
        {
            bool OnScale(ScaleGestureDetector detector);
            bool OnScaleBegin(ScaleGestureDetector detector);
            void OnScaleEnd(ScaleGestureDetector detector);
        }
    }

    public class GestureDetector : Java.Lang.Object
    {
        public GestureDetector(Context context, IOnGestureListener listener) { }
        public GestureDetector(IOnGestureListener listener) { }
        /// <summary>
        /// No gestures are recognised here: the listener is never called and events are not
        /// consumed.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e) => false;

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }
}
