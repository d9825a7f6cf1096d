// Stand-in for Google Material components (Xamarin.Google.Android.Material): buttons and toggle groups, chips, cards,
// tabs (tabs are child views the device can tap), snackbars (shown on the device's screen), bottom sheets, app bars,
// progress indicators, text fields. ChipGroup itself is the project's generated binding; FlowLayout is its base here.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;

namespace Google.Android.Material.Button
{
    public class MaterialButton : global::Android.Widget.Button, ICheckable
    {
        bool _checked;
        public MaterialButton(Context context) : base(context) { }
        public MaterialButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public MaterialButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected MaterialButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Checkable { get; set; }
        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                CheckedChanged?.Invoke(this, value);
            }
        }
        internal event Action<MaterialButton, bool> CheckedChanged;
        public void Toggle() => Checked = !Checked;
        public ColorStateList StrokeColor { get; set; }
        public int StrokeWidth { get; set; }
        public int CornerRadius { get; set; }
        public Drawable Icon { get; set; }
        public void SetStrokeColorResource(int strokeColorResourceId) => StrokeColor = Resources.GetColorStateList(strokeColorResourceId);
        public void SetBackgroundTintList(ColorStateList tint) => BackgroundTintList = tint;

        public override bool PerformClick()
        {
            if (!Enabled) return false;
            if (Checkable && Parent is MaterialButtonToggleGroup group) group.OnButtonClicked(this);
            else if (Checkable) Toggle();
            return base.PerformClick();
        }
    }

    /// <summary>Buttons of which one (single selection) or several are checked; ButtonChecked tells which changed.</summary>
    public class MaterialButtonToggleGroup : LinearLayout
    {
        public MaterialButtonToggleGroup(Context context) : base(context) { }
        public MaterialButtonToggleGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SingleSelection = attrs?.GetAttributeBooleanValue(XmlAttributeSet.AppNs, "singleSelection", false) ?? false;
            SelectionRequired = attrs?.GetAttributeBooleanValue(XmlAttributeSet.AppNs, "selectionRequired", false) ?? false;
        }
        /// <summary>
        /// Unlike the two-argument constructor here and Material's own class, this one does not
        /// read singleSelection or selectionRequired from the attributes, so both stay false.
        /// </summary>
        public MaterialButtonToggleGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected MaterialButtonToggleGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool SingleSelection { get; set; }
        public bool SelectionRequired { get; set; }
        public event EventHandler<ButtonCheckedEventArgs> ButtonChecked;
        readonly List<IOnButtonCheckedListener> _listeners = new();

        public void Check(int id)
        {
            var b = Children.OfType<MaterialButton>().FirstOrDefault(x => x.Id == id);
            if (b != null && !b.Checked) SetChecked(b, true);
        }

        public override void OnViewAdded(global::Android.Views.View child)
        {
            base.OnViewAdded(child);
            if (child is MaterialButton b)
            {
                b.Checkable = true;
                if (b.Id == -1) b.Id = global::Android.Content.Res.ResourceTable.IdFor("toggle_button_" + b.Handle.ToInt64());
            }
        }

        internal void OnButtonClicked(MaterialButton b)
        {
            if (b.Checked && SelectionRequired && Children.OfType<MaterialButton>().Count(x => x.Checked) == 1) return;
            SetChecked(b, !b.Checked);
        }

        void SetChecked(MaterialButton b, bool value)
        {
            if (value && SingleSelection)
                foreach (var other in Children.OfType<MaterialButton>().Where(x => x != b && x.Checked).ToList())
                {
                    other.Checked = false;
                    Raise(other.Id, false);
                }
            b.Checked = value;
            Raise(b.Id, value);
        }

        void Raise(int id, bool isChecked)
        {
            foreach (var l in _listeners.ToArray()) l.OnButtonChecked(this, id, isChecked);
            ButtonChecked?.Invoke(this, new ButtonCheckedEventArgs(this, id, isChecked));
        }

        public interface IOnButtonCheckedListener : IJavaObject { void OnButtonChecked(MaterialButtonToggleGroup group, int checkedId, bool isChecked); }

        public class ButtonCheckedEventArgs : EventArgs
        {
            public ButtonCheckedEventArgs(MaterialButtonToggleGroup p0, int p1, bool p2) { P0 = p0; P1 = p1; P2 = p2; }
            public MaterialButtonToggleGroup P0 { get; }
            public int P1 { get; }
            public bool P2 { get; }
        }
    }
}

namespace Google.Android.Material.Internal
{
    /// <summary>Base of the project's ChipGroup binding: a plain view group (children in a wrapping row).</summary>
    [Register("com/google/android/material/internal/FlowLayout", DoNotGenerateAcw = true)]
    public class FlowLayout : ViewGroup
    {
        static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/google/android/material/internal/FlowLayout", typeof(FlowLayout));

        public FlowLayout(Context context) : base(context) { }
        public FlowLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FlowLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FlowLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override Java.Interop.JniPeerMembers JniPeerMembers => _members;
        protected override IntPtr ThresholdClass => IntPtr.Zero;
        protected override Type ThresholdType => _members.ManagedPeerType;
    }
}

namespace Google.Android.Material.Chip
{
    public class Chip : global::Android.Widget.CheckBox
    {
        public Chip(Context context) : base(context) { }
        public Chip(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Chip(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Chip(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Checkable { get; set; } = true;
        public bool CloseIconVisible { get; set; }
        public ColorStateList CloseIconTint { get; set; }
        public Shape.ShapeAppearanceModel ShapeAppearanceModel { get; set; } = new();

        public override void Toggle() { if (Checkable) base.Toggle(); }
    }
}

namespace Google.Android.Material.Card
{
    public class MaterialCardView : AndroidX.CardView.Widget.CardView, ICheckable
    {
        public MaterialCardView(Context context) : base(context) { }
        public MaterialCardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public MaterialCardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected MaterialCardView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool Checkable { get; set; }
        /// <summary>
        /// Checked and Toggle change the state here even when Checkable is false or the card is
        /// disabled. MaterialCardView toggles only a checkable, enabled card.
        /// </summary>
        public bool Checked { get; set; }
        public void Toggle() => Checked = !Checked;
        /// <summary>
        /// StrokeColorStateList and StrokeColor are two unrelated values in this stub. In Material,
        /// setting the int stroke color sets the state list, and the int getter reads that list's
        /// default color.
        /// </summary>
        public ColorStateList StrokeColorStateList { get; set; }
        public int StrokeColor { get; set; }
        public int StrokeWidth { get; set; }
        public Shape.ShapeAppearanceModel ShapeAppearanceModel { get; set; } = new();
    }
}

namespace Google.Android.Material.Shape
{
    public class ShapeAppearanceModel : Java.Lang.Object
    {
        public float CornerSize { get; private set; }
        public ShapeAppearanceModel WithCornerSize(float cornerSize) => new() { CornerSize = cornerSize };
        /// <summary>
        /// The ICornerSize argument is ignored here and the result has CornerSize 0. Material
        /// applies the given size to all four corners.
        /// </summary>
        public ShapeAppearanceModel WithCornerSize(ICornerSize cornerSize) => new();

        public class Builder : Java.Lang.Object
        {
            readonly ShapeAppearanceModel _m;
            internal Builder(ShapeAppearanceModel m) { _m = m; }
            public ShapeAppearanceModel Build() => _m;
        }
    }

    public interface ICornerSize : IJavaObject { }

    public class MaterialShapeDrawable : Drawable
    {
        public MaterialShapeDrawable() { }
        public MaterialShapeDrawable(ShapeAppearanceModel model) { ShapeAppearanceModel = model; }
        public ShapeAppearanceModel ShapeAppearanceModel { get; set; }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>Tabs; each tab is a child view (the device taps it or picks it by index); with a view pager it follows the pages.</summary>
    public class TabLayout : HorizontalScrollView
    {
        readonly List<Tab> _tabs = new();
        readonly LinearLayout _strip;
        readonly List<IOnTabSelectedListener> _listeners = new();
        AndroidX.ViewPager.Widget.ViewPager _pager;
        Tab _selected;
        PageListener _pageListener;

        public TabLayout(Context context) : this(context, null) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _strip = new LinearLayout(context) { Orientation = global::Android.Widget.Orientation.Horizontal };
            AddView(_strip, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
        }
        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public const int ModeScrollable = 0, ModeFixed = 1, ModeAuto = 2, GravityFill = 0, GravityCenter = 1, GravityStart = 2;
        public int TabCount => _tabs.Count;
        public int SelectedTabPosition => _selected?.Position ?? -1;
        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;
        internal IReadOnlyList<Tab> Tabs => _tabs;

        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabUnselectedEventArgs> TabUnselected;
        public event EventHandler<TabReselectedEventArgs> TabReselected;

        public Tab NewTab() => new(this);
        public void AddTab(Tab tab) => AddTab(tab, _tabs.Count == 0);
        public void AddTab(Tab tab, bool setSelected) => AddTab(tab, _tabs.Count, setSelected);

        public void AddTab(Tab tab, int position, bool setSelected)
        {
            _tabs.Insert(position, tab);
            _strip.AddView(tab.View, position);
            Renumber();
            if (setSelected) SelectTab(tab);
        }

        public void RemoveAllTabs()
        {
            _tabs.Clear();
            _strip.RemoveAllViews();
            _selected = null;
        }

        void Renumber() { for (var i = 0; i < _tabs.Count; i++) _tabs[i].Position = i; }

        public void SelectTab(Tab tab)
        {
            if (tab == _selected)
            {
                if (tab == null) return;
                foreach (var l in _listeners.ToArray()) l.OnTabReselected(tab);
                TabReselected?.Invoke(this, new TabReselectedEventArgs(tab));
                return;
            }
            var old = _selected;
            _selected = tab;
            if (old != null)
            {
                old.View.Selected = false;
                foreach (var l in _listeners.ToArray()) l.OnTabUnselected(old);
                TabUnselected?.Invoke(this, new TabUnselectedEventArgs(old));
            }
            if (tab == null) return;
            tab.View.Selected = true;
            foreach (var l in _listeners.ToArray()) l.OnTabSelected(tab);
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
            if (_pager != null && _pager.CurrentItem != tab.Position) _pager.CurrentItem = tab.Position;
        }

        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager) => SetupWithViewPager(viewPager, true);

        /// <summary>
        /// autoRefresh is ignored here: every adapter change of the pager rebuilds the tabs, and a
        /// data set change of the same adapter never does. In Material, both kinds of change
        /// rebuild the tabs only when autoRefresh is true.
        /// </summary>
        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager, bool autoRefresh)
        {
            if (_pager != null && _pageListener != null) _pager.RemoveOnPageChangeListener(_pageListener);
            _pager = viewPager;
            if (viewPager == null) return;
            _pageListener ??= new PageListener(this);
            viewPager.AddOnPageChangeListener(_pageListener);
            viewPager.AdapterChange += (s, e) => PopulateFromPager();
            PopulateFromPager();
        }

        internal void PopulateFromPager()
        {
            RemoveAllTabs();
            var adapter = _pager?.Adapter;
            if (adapter == null) return;
            for (var i = 0; i < adapter.Count; i++) AddTab(NewTab().SetText(adapter.GetPageTitleFormatted(i)?.ToString()), false);
            if (_tabs.Count > 0) SelectTab(_tabs[Math.Clamp(_pager.CurrentItem, 0, _tabs.Count - 1)]);
        }

        sealed class PageListener : AndroidX.ViewPager.Widget.ViewPager.SimpleOnPageChangeListener
        {
            readonly TabLayout _tabs;
            public PageListener(TabLayout tabs) { _tabs = tabs; }
            public override void OnPageSelected(int position) { var t = _tabs.GetTabAt(position); if (t != null && t != _tabs._selected) _tabs.SelectTab(t); }
        }

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout _parent;
            public TabView View { get; }

            internal Tab(TabLayout parent) { _parent = parent; View = new TabView(parent.Context, this); }

            public int Position { get; internal set; } = -1;
            public string Text { get; private set; }
            public Java.Lang.ICharSequence TextFormatted => Text == null ? null : new Java.Lang.String(Text);
            public Drawable Icon { get; private set; }
            public global::Android.Views.View CustomView { get; private set; }
            public Java.Lang.Object Tag { get; set; }
            public string ContentDescription { get; set; }
            public bool IsSelected => _parent._selected == this;
            public TabLayout Parent => _parent;
            public Tab SetText(string text) { Text = text; View.Text = text; return this; }
            public Tab SetText(Java.Lang.ICharSequence text) => SetText(text?.ToString());
            public Tab SetText(int resId) => SetText(Resources.Current.GetString(resId));
            public Tab SetIcon(Drawable icon) { Icon = icon; return this; }
            public Tab SetIcon(int resId) { Icon = Resources.Current.GetDrawable(resId); return this; }
            public Tab SetCustomView(global::Android.Views.View view)
            {
                if (CustomView != null) View.RemoveCustomView(CustomView);
                CustomView = view;
                if (view != null) View.AddCustomView(view);
                return this;
            }
            public Tab SetCustomView(int layoutResId) => SetCustomView(LayoutInflater.From(_parent.Context).Inflate(layoutResId, null));
            public Tab SetTag(Java.Lang.Object tag) { Tag = tag; return this; }
            public void Select() => _parent.SelectTab(this);
            public Badge.BadgeDrawable OrCreateBadge => Badge ??= Material.Badge.BadgeDrawable.Create(_parent.Context);
            public Badge.BadgeDrawable Badge { get; private set; }
        }

        /// <summary>The view of one tab (its text, or its custom view inside).</summary>
        public class TabView : LinearLayout
        {
            readonly Tab _tab;
            internal TabView(Context context, Tab tab) : base(context) { _tab = tab; Clickable = true; }
            public string Text { get; internal set; }
            internal Tab Tab => _tab;
            internal void AddCustomView(global::Android.Views.View v) { if (v.Parent is ViewGroup p) p.RemoveView(v); AddView(v); }
            internal void RemoveCustomView(global::Android.Views.View v) => RemoveView(v);
            public override bool PerformClick() { _tab.Select(); base.PerformClick(); return true; }
        }

        public interface IOnTabSelectedListener : IJavaObject
        {
            void OnTabReselected(Tab tab);
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
        }

        public class TabSelectedEventArgs : EventArgs { public TabSelectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
        public class TabUnselectedEventArgs : EventArgs { public TabUnselectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
        public class TabReselectedEventArgs : EventArgs { public TabReselectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
    }
}

namespace Google.Android.Material.Badge
{
    public class BadgeDrawable : Drawable
    {
        BadgeDrawable() { }
        public static BadgeDrawable Create(Context context) => new();
        public int Number { get; set; }
        /// <summary>
        /// A number of 0 counts as none here. In Material, only a cleared number means none, so
        /// setting 0 still makes HasNumber true.
        /// </summary>
        public bool HasNumber => Number > 0;
        public int BackgroundColor { get; set; }
        public int VerticalOffset { get; set; }
        public new bool IsVisible { get; private set; } = true;
        public void SetVisible(bool visible) { IsVisible = visible; SetVisible(visible, false); }
        public const int TopEnd = 8388661, TopStart = 8388659, BottomEnd = 8388693, BottomStart = 8388691;
    }
}

namespace Google.Android.Material.Snackbar
{
    public abstract class BaseTransientBottomBar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2, LengthShort = -1, LengthLong = 0;
        protected readonly List<BaseCallback> Callbacks = new();

        public abstract class BaseCallback : Java.Lang.Object
        {
            public const int DismissEventSwipe = 0, DismissEventAction = 1, DismissEventTimeout = 2, DismissEventManual = 3, DismissEventConsecutive = 4;
            protected BaseCallback() { }
            protected BaseCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual void OnDismissed(Java.Lang.Object transientBottomBar, int e) { }
            public virtual void OnShown(Java.Lang.Object transientBottomBar) { }
        }
    }

    /// <summary>A short message at the bottom of the screen (on the device's screen until it times out or is dismissed).</summary>
    public class Snackbar : BaseTransientBottomBar
    {
        readonly SnackbarLayout _view;
        readonly global::Android.Widget.TextView _text;
        readonly global::Android.Widget.Button _action;
        int _duration;
        int _generation;

        Snackbar(global::Android.Views.View parent, string text, int duration)
        {
            // The given view is kept as the parent. Material walks up from it to a
            // CoordinatorLayout or the window's content view and uses that instead.
            Parent = parent;
            var context = parent.Context;
            _view = new SnackbarLayout(context, this);
            var content = new LinearLayout(context) { Orientation = global::Android.Widget.Orientation.Horizontal };
            _text = new global::Android.Widget.TextView(context) { Id = global::Android.Content.Res.ResourceTable.IdFor("snackbar_text"), Text = text ?? "" };
            _action = new global::Android.Widget.Button(context) { Id = global::Android.Content.Res.ResourceTable.IdFor("snackbar_action"), Visibility = ViewStates.Gone };
            content.AddView(_text);
            content.AddView(_action);
            _view.AddView(content);
            _duration = duration;
        }

        public static Snackbar Make(global::Android.Views.View view, string text, int duration)
        {
            if (view == null) throw new Java.Lang.IllegalArgumentException("No suitable parent found from the given view. Please provide a valid view.");
            return new Snackbar(view, text, duration);
        }

        public static Snackbar Make(global::Android.Views.View view, Java.Lang.ICharSequence text, int duration) => Make(view, text?.ToString(), duration);
        public static Snackbar Make(global::Android.Views.View view, int resId, int duration) => Make(view, Resources.Current.GetString(resId), duration);

        internal global::Android.Views.View Parent { get; }
        public global::Android.Views.View View => _view;
        public int Duration { get => _duration; set => _duration = value; }
        public bool IsShown { get; private set; }
        public bool IsShownOrQueued => IsShown;
        internal string Text => _text.Text;
        public global::Android.Views.View AnchorView { get; private set; }

        public Snackbar SetText(string message) { _text.Text = message; return this; }
        public Snackbar SetText(Java.Lang.ICharSequence message) => SetText(message?.ToString());
        public Snackbar SetDuration(int duration) { _duration = duration; return this; }
        public Snackbar SetActionTextColor(int color) { _action.SetTextColor(new Color(color)); return this; }
        public Snackbar SetActionTextColor(ColorStateList colors) { _action.SetTextColor(colors); return this; }
        public Snackbar SetTextColor(int color) { _text.SetTextColor(new Color(color)); return this; }
        public Snackbar SetAnchorView(global::Android.Views.View anchorView) { AnchorView = anchorView; return this; }
        /// <summary>
        /// The id is ignored here and the anchor stays as it was. Material looks up the view with
        /// that id.
        /// </summary>
        public Snackbar SetAnchorView(int anchorViewId) => this;
        public Snackbar AddCallback(BaseCallback callback) { if (callback != null) Callbacks.Add(callback); return this; }
        public Snackbar RemoveCallback(BaseCallback callback) { Callbacks.Remove(callback); return this; }

        public Snackbar SetAction(string text, Action<global::Android.Views.View> clickHandler)
        {
            _action.Text = text;
            _action.Visibility = string.IsNullOrEmpty(text) ? ViewStates.Gone : ViewStates.Visible;
            // Each call adds one more click handler, so handlers from earlier calls still run.
            // Material replaces the action's click listener.
            _action.Click += (s, e) => { clickHandler?.Invoke(_action); DismissWith(BaseCallback.DismissEventAction); };
            return this;
        }

        public Snackbar SetAction(Java.Lang.ICharSequence text, Action<global::Android.Views.View> clickHandler) => SetAction(text?.ToString(), clickHandler);
        public Snackbar SetAction(int resId, Action<global::Android.Views.View> clickHandler) => SetAction(Resources.Current.GetString(resId), clickHandler);

        /// <summary>
        /// The snackbar shows at once, with no queue. A second snackbar does not dismiss the first
        /// with DismissEventConsecutive as Material's manager does, and IsShownOrQueued equals
        /// IsShown.
        /// </summary>
        public void Show()
        {
            var generation = ++_generation;
            if (!IsShown)
            {
                IsShown = true;
                global::Android.Device.Phone.ShowSnackbar(this);
                foreach (var c in Callbacks.ToArray()) c.OnShown(this);
            }
            if (_duration == LengthIndefinite) return;
            var ms = _duration switch { LengthShort => 1500, LengthLong => 2750, _ => _duration };
            Looper.MainLooper.Post(() => { if (generation == _generation && IsShown) DismissWith(BaseCallback.DismissEventTimeout); }, ms);
        }

        public void Dismiss() => DismissWith(BaseCallback.DismissEventManual);

        void DismissWith(int reason)
        {
            if (!IsShown) return;
            IsShown = false;
            global::Android.Device.Phone.HideSnackbar(this);
            foreach (var c in Callbacks.ToArray()) c.OnDismissed(this, reason);
        }

        public class Callback : BaseCallback
        {
            public const int DismissEventSwipe = 0, DismissEventAction = 1, DismissEventTimeout = 2, DismissEventManual = 3;
            public override void OnDismissed(Java.Lang.Object transientBottomBar, int e) { }
            public override void OnShown(Java.Lang.Object sb) { }
        }

        public sealed class SnackbarLayout : FrameLayout
        {
            internal SnackbarLayout(Context context, Snackbar owner) : base(context) { Owner = owner; }
            internal Snackbar Owner { get; }
        }
    }
}

namespace Google.Android.Material.BottomSheet
{
    /// <summary>A bottom sheet's state (expanded, collapsed, hidden); setting it tells the callbacks and shows/hides the sheet.</summary>
    public class BottomSheetBehavior : CoordinatorLayout.Behavior
    {
        public const int StateDragging = 1, StateSettling = 2, StateExpanded = 3, StateCollapsed = 4, StateHidden = 5, StateHalfExpanded = 6;
        readonly List<BottomSheetCallback> _callbacks = new();
        int _state = StateCollapsed;
        global::Android.Views.View _sheet;

        public BottomSheetBehavior() { }
        public BottomSheetBehavior(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected BottomSheetBehavior(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static BottomSheetBehavior From(global::Android.Views.View view)
        {
            if (view?.LayoutParameters is not CoordinatorLayout.LayoutParams lp)
                throw new Java.Lang.IllegalArgumentException("The view is not a child of CoordinatorLayout");
            if (lp.Behavior is not BottomSheetBehavior b)
            {
                if (lp.Behavior != null) throw new Java.Lang.IllegalArgumentException("The view is not associated with BottomSheetBehavior");
                // A view that has no behavior gets a new BottomSheetBehavior here. Material throws
                // IllegalArgumentException for a missing behavior just as it does for a behavior
                // of another type.
                lp.Behavior = b = new BottomSheetBehavior();
            }
            b._sheet = view;
            b.ShowSheet();
            return b;
        }

        public int State
        {
            get => _state;
            set
            {
                if (value == _state) return;
                // StateDragging and StateSettling are accepted here, whereas Material throws
                // IllegalArgumentException for them. The new state also takes effect at once, with
                // no settling animation and no intermediate states reported.
                if (value == StateHidden && !Hideable) throw new Java.Lang.IllegalArgumentException("Cannot set state: " + value);
                _state = value;
                ShowSheet();
                if (_sheet != null)
                {
                    // The offset passed here is the sheet's height in pixels when expanded, -1
                    // when hidden, and the peek height otherwise. Material reports a fraction from
                    // -1 (hidden) through 0 (collapsed) to 1 (expanded).
                    foreach (var c in _callbacks.ToArray()) c.OnSlide(_sheet, value == StateExpanded ? _sheet.Height : value == StateHidden ? -1 : PeekHeight);
                    foreach (var c in _callbacks.ToArray()) c.OnStateChanged(_sheet, value);
                }
            }
        }

        public bool Hideable { get; set; }
        public bool FitToContents { get; set; } = true;
        public float HalfExpandedRatio { get; set; } = 0.5f;
        public int PeekHeight { get; private set; }
        public void SetPeekHeight(int peekHeight) { PeekHeight = peekHeight; ShowSheet(); }
        public void SetPeekHeight(int peekHeight, bool animate) => SetPeekHeight(peekHeight);

        /// <summary>A hidden sheet, or one collapsed to no peek, is off the screen; otherwise it shows.</summary>
        void ShowSheet()
        {
            if (_sheet != null)
                _sheet.Visibility = _state == StateHidden || _state == StateCollapsed && PeekHeight <= 0 ? global::Android.Views.ViewStates.Invisible : global::Android.Views.ViewStates.Visible;
        }
        public void AddBottomSheetCallback(BottomSheetCallback callback) => _callbacks.Add(callback);

        public abstract class BottomSheetCallback : Java.Lang.Object
        {
            protected BottomSheetCallback() { }
            protected BottomSheetCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public abstract void OnSlide(global::Android.Views.View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(global::Android.Views.View bottomSheet, int newState);
        }
    }

    public class BottomSheetDialog : global::Android.App.Dialog
    {
        public BottomSheetDialog(Context context) : base(context) { }
        public BottomSheetDialog(Context context, int theme) : base(context, theme) { }
        /// <summary>
        /// This is a new behavior with no sheet, so setting its state moves nothing and calls no
        /// callbacks. In Material, the dialog's behavior controls the dialog's own sheet container.
        /// </summary>
        public BottomSheetBehavior Behavior { get; } = new();
    }

    public class BottomSheetDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        public BottomSheetDialogFragment() { }
        protected BottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(RequireContext(), Theme);
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public AppCompatDialogFragment() { }
        protected AppCompatDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Google.Android.Material.AppBar
{
    public class AppBarLayout : LinearLayout
    {
        readonly List<IOnOffsetChangedListener> _listeners = new();
        public AppBarLayout(Context context) : base(context) { Orientation = global::Android.Widget.Orientation.Vertical; }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = global::Android.Widget.Orientation.Vertical; }
        protected AppBarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Expanded { get; private set; } = true;
        /// <summary>
        /// This sums the heights of all children. Material counts only the leading children that
        /// have scroll flags, includes their margins and subtracts their minimum heights where the
        /// flags call for it.
        /// </summary>
        public int TotalScrollRange => Children.Sum(c => c.Height);
        public void SetExpanded(bool expanded) => SetExpanded(expanded, true);

        public void SetExpanded(bool expanded, bool animate)
        {
            Expanded = expanded;
            var offset = expanded ? 0 : -TotalScrollRange;
            foreach (var l in _listeners.ToArray()) l.OnOffsetChanged(this, offset);
            OffsetChanged?.Invoke(this, new OffsetChangedEventArgs(this, offset));
        }

        public void AddOnOffsetChangedListener(IOnOffsetChangedListener listener) => _listeners.Add(listener);
        public void RemoveOnOffsetChangedListener(IOnOffsetChangedListener listener) => _listeners.Remove(listener);
        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        public interface IOnOffsetChangedListener : IJavaObject { void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset); }

        public class OffsetChangedEventArgs : EventArgs
        {
            public OffsetChangedEventArgs(AppBarLayout layout, int verticalOffset) { AppBarLayout = layout; VerticalOffset = verticalOffset; }
            public AppBarLayout AppBarLayout { get; }
            public int VerticalOffset { get; }
        }

        public class Behavior : CoordinatorLayout.Behavior
        {
            public Behavior() { }
            public Behavior(Context context, IAttributeSet attrs) : base(context, attrs) { }
            protected Behavior(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract class DragCallback : Java.Lang.Object
            {
                protected DragCallback() { }
                protected DragCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
                public abstract bool CanDrag(Java.Lang.Object appBarLayout);
            }
        }

        public class ScrollingViewBehavior : CoordinatorLayout.Behavior
        {
            public ScrollingViewBehavior() { }
            public ScrollingViewBehavior(Context context, IAttributeSet attrs) : base(context, attrs) { }
        }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public const int ScrollFlagScroll = 1, ScrollFlagExitUntilCollapsed = 2, ScrollFlagEnterAlways = 4, ScrollFlagSnap = 16;
        }
    }

    public class CollapsingToolbarLayout : FrameLayout
    {
        public CollapsingToolbarLayout(Context context) : base(context) { }
        public CollapsingToolbarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CollapsingToolbarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Title { get; set; }
    }

    public class MaterialToolbar : AndroidX.AppCompat.Widget.Toolbar
    {
        public MaterialToolbar(Context context) : base(context) { }
        public MaterialToolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Google.Android.Material.BottomAppBar
{
    public class BottomAppBar : AndroidX.AppCompat.Widget.Toolbar
    {
        public BottomAppBar(Context context) : base(context) { }
        public BottomAppBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public BottomAppBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected BottomAppBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Google.Android.Material.ProgressIndicator
{
    public abstract class BaseProgressIndicator : ProgressBar
    {
        protected BaseProgressIndicator(Context context) : base(context) { }
        protected BaseProgressIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected BaseProgressIndicator(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected BaseProgressIndicator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int TrackColor { get; set; }
        public int[] IndicatorColor { get; private set; } = Array.Empty<int>();
        public void SetIndicatorColor(params int[] indicatorColors) => IndicatorColor = indicatorColors;
        public int TrackThickness { get; set; }
        public void Show() => Visibility = ViewStates.Visible;
        public void Hide() => Visibility = ViewStates.Gone;
    }

    public class LinearProgressIndicator : BaseProgressIndicator
    {
        public LinearProgressIndicator(Context context) : base(context) { }
        public LinearProgressIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearProgressIndicator(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected LinearProgressIndicator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int IndicatorDirection { get; set; }
    }

    public class CircularProgressIndicator : BaseProgressIndicator
    {
        public CircularProgressIndicator(Context context) : base(context) { }
        public CircularProgressIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CircularProgressIndicator(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CircularProgressIndicator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int IndicatorSize { get; set; }
        public int IndicatorDirection { get; set; }
    }
}

namespace Google.Android.Material.Progressindicator
{
    internal static class NamespaceMarker { }
}

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { Orientation = global::Android.Widget.Orientation.Vertical; }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = global::Android.Widget.Orientation.Vertical; }
        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public EditText EditText => Children.OfType<EditText>().FirstOrDefault() ?? Children.OfType<ViewGroup>().SelectMany(g => g.Children).OfType<EditText>().FirstOrDefault();
        public string Hint { get; set; }
        public string Error { get; set; }
    }

    public class TextInputEditText : AndroidX.AppCompat.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Google.Android.Material.Textfield
{
    internal static class NamespaceMarker { }
}

namespace Google.Android.Material.TextView
{
    public class MaterialTextView : global::AndroidX.AppCompat.Widget.AppCompatTextView
    {
        public MaterialTextView(Context context) : base(context) { }
        public MaterialTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public MaterialTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected MaterialTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void Show() => Visibility = ViewStates.Visible;
        public void Hide() => Visibility = ViewStates.Gone;
    }
}
