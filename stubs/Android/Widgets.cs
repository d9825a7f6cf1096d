// Stand-in for the Android platform (Mono.Android): Android.Widget - text fields, buttons, images, layouts, lists and
// adapters, menus, toasts. Each keeps what is set on it and raises its events.
using System.Collections;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    /// <summary>
    /// Imitates the Android.Widget views, adapters, popup menus and toasts: setters keep their
    /// values, events and listeners run at once on the caller's thread, and drawing, measuring and
    /// real positioning of children are left out.
    /// </summary>
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ToastLength { Short = 0, Long = 1 }

    public class TextView : View
    {
        string _text = "";
        Java.Lang.ICharSequence _formatted;
        readonly List<ITextWatcher> _watchers = new();
        IOnEditorActionListener _editorListener;
        readonly Drawable[] _compound = new Drawable[4];

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual string Text
        {
            get => _text;
            set => SetTextInternal(value ?? "", null);
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => _formatted ?? new Java.Lang.String(_text);
            set => SetTextInternal(value?.ToString() ?? "", value);
        }

        void SetTextInternal(string value, Java.Lang.ICharSequence formatted)
        {
            var old = _text;
            var same = old == value;
            // Unlike Android, which notifies text watchers on every SetText even when the text is
            // unchanged, this stub fires no before, on or after callbacks when the new text equals
            // the old.
            if (!same) foreach (var w in _watchers.ToArray()) w.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, value.Length);
            if (!same) BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, value.Length));
            _text = value;
            _formatted = formatted;
            if (this is EditText e) e.ClampSelection();
            if (same) return;
            OnTextChanged(new Java.Lang.String(value), 0, old.Length, value.Length);
            foreach (var w in _watchers.ToArray()) w.OnTextChanged(new Java.Lang.String(value), 0, old.Length, value.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
            var editable = new Editable(this);
            foreach (var w in _watchers.ToArray()) w.AfterTextChanged(editable);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
        }

        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

        /// <summary>
        /// The buffer type is ignored in this stub; Android uses it to decide whether the stored
        /// text is plain, spannable or editable.
        /// </summary>
        public void SetText(string text, BufferType type) => Text = text;
        public void SetText(Java.Lang.ICharSequence text, BufferType type) => TextFormatted = text;
        public void SetText(int resid) => Text = Context?.GetString(resid) ?? Resources.Current.GetString(resid);
        public void SetText(char[] text, int start, int len) => Text = new string(text, start, len);
        public void Append(string text) => Text = _text + text;
        public int Length() => _text.Length;

        public string Hint { get; set; }
        public ColorStateList TextColors { get; private set; } = ColorStateList.ValueOf(Color.Black);
        public int CurrentTextColor => TextColors.DefaultColor;
        public ColorStateList HintTextColors { get; private set; }
        public virtual void SetTextColor(Color color) => TextColors = ColorStateList.ValueOf(color);
        public virtual void SetTextColor(ColorStateList colors) => TextColors = colors;
        public void SetHintTextColor(Color color) => HintTextColors = ColorStateList.ValueOf(color);
        public void SetHintTextColor(ColorStateList colors) => HintTextColors = colors;
        public void SetLinkTextColor(Color color) { }
        public float TextSize { get; set; } = 14f * 2.75f;
        public virtual void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.Current.DisplayMetrics);
        public void SetTextSize(float size) => SetTextSize(ComplexUnitType.Sp, size);
        public Typeface Typeface { get; set; } = Typeface.Default;
        public void SetTypeface(Typeface tf) => Typeface = tf;
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
        public PaintFlags PaintFlags { get; set; }
        public TextPaint Paint { get; } = new();
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public virtual InputTypes InputType { get; set; }
        public ImeAction ImeOptions { get; set; }
        public int MaxLines { get; set; } = int.MaxValue;
        public int MinLines { get; set; }
        /// <summary>
        /// Counts newline-separated pieces of the text, so an empty text gives 1; Android counts
        /// the laid-out, wrapped lines and gives 0 before layout.
        /// </summary>
        public int LineCount => _text.Split('\n').Length;
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public ITransformationMethod TransformationMethod { get; set; }
        public int CompoundDrawablePadding { get; set; }
        public int SelectionStart { get; protected set; }
        public int SelectionEnd { get; protected set; }
        public IInputFilter[] GetFilters() => Filters;
        public IInputFilter[] Filters { get; set; } = Array.Empty<IInputFilter>();
        public void SetFilters(IInputFilter[] filters) => Filters = filters;
        public void SetSingleLine() => MaxLines = 1;
        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        /// <summary>
        /// SetMaxWidth, SetTextAppearance, SetLinkTextColor and SetShadowLayer do nothing in this
        /// stub, while Android applies them to the view's width and text styling.
        /// </summary>
        public void SetMaxWidth(int maxPixels) { }
        public void SetTextAppearance(int resId) { }
        public void SetTextAppearance(Context context, int resId) { }
        public void SetLinkTextColor(ColorStateList colors) { }
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        /// <summary>
        /// Always null in this stub; Android returns the text Layout once the view has been
        /// measured.
        /// </summary>
        public Text.Layout Layout => null;

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) { _compound[0] = left; _compound[1] = top; _compound[2] = right; _compound[3] = bottom; }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) => SetCompoundDrawablesWithIntrinsicBounds(Res(left), Res(top), Res(right), Res(bottom));
        /// <summary>
        /// Start and end map straight to left and right here, whereas Android swaps them for
        /// right-to-left layouts.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) => SetCompoundDrawablesWithIntrinsicBounds(start, top, end, bottom);
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom) => SetCompoundDrawablesWithIntrinsicBounds(start, top, end, bottom);
        public Drawable[] GetCompoundDrawables() => (Drawable[])_compound.Clone();
        static Drawable Res(int id) => id == 0 ? null : Resources.Current.GetDrawable(id);

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetOnEditorActionListener(IOnEditorActionListener l) => _editorListener = l;

        /// <summary>The keyboard's action key (Done, Search, Go ...), as the device's "enter".</summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            if (_editorListener != null && _editorListener.OnEditorAction(this, actionCode, null)) return;
            if (EditorAction != null) { var a = new EditorActionEventArgs(true, actionCode, null); EditorAction(this, a); }
        }

        public interface IOnEditorActionListener : IJavaObject { bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e); }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        public enum BufferType { Normal, Spannable, Editable }

        internal override int WrapWidth() => Math.Min(base.WrapWidth() * 2, (int)(_text.Length * TextSize * 0.5f) + PaddingLeft + PaddingRight);

        sealed class Editable : Java.Lang.Object, IEditable
        {
            readonly TextView _view;
            public Editable(TextView view) { _view = view; }
            public char CharAt(int index) => _view._text[index];
            public int Length() => _view._text.Length;
            public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end) => new Java.Lang.String(_view._text.Substring(start, end - start));
            public override string ToString() => _view._text;
            public IEnumerator<char> GetEnumerator() => _view._text.GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
            public void Clear() => _view.Text = "";
            public IEditable Append(string text) { _view.Text += text; return this; }
            /// <summary>
            /// Every edit replaces the whole text through Text, so watchers see a change from 0
            /// covering the old and new lengths rather than only the edited range that Android
            /// reports.
            /// </summary>
            public IEditable Replace(int st, int en, string text) { _view.Text = _view._text.Substring(0, st) + text + _view._text.Substring(en); return this; }
            public IEditable Insert(int where, string text) => Replace(where, where, text);
            public IEditable Delete(int st, int en) => Replace(st, en, "");
            /// <summary>
            /// Spans are discarded in this stub; Android's Editable keeps them on the text.
            /// </summary>
            public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }
            public IInputFilter[] GetFilters() => _view.Filters;
            public void SetFilters(IInputFilter[] filters) => _view.Filters = filters;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Init(); }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Init(); }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }

        void Init()
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
            if (InputType == 0) InputType = InputTypes.ClassText;
        }

        public void SetSelection(int index) { SelectionStart = SelectionEnd = Math.Clamp(index, 0, Length()); }
        public void SetSelection(int start, int stop) { SelectionStart = Math.Clamp(start, 0, Length()); SelectionEnd = Math.Clamp(stop, 0, Length()); }
        internal void ClampSelection() { SelectionStart = Length(); SelectionEnd = Length(); }
        public override bool PerformClick() { RequestFocus(); return base.PerformClick(); }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public IListAdapter Adapter { get; set; }
        public void SetAdapter(IListAdapter adapter) => Adapter = adapter;
        /// <summary>
        /// ItemClick is never raised here and the adapter is only stored: no dropdown of
        /// suggestions is filtered or shown, unlike Android.
        /// </summary>
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }

    public class CheckedTextView : TextView, ICheckable
    {
        public CheckedTextView(Context context) : base(context) { }
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CheckedTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool Checked { get; set; }
        public void Toggle() => Checked = !Checked;
    }

    public interface ICheckable : IJavaObject
    {
        bool Checked { get; set; }
        void Toggle();
    }

    public abstract class CompoundButton : Button, ICheckable
    {
        bool _checked;
        bool _broadcasting;
        IOnCheckedChangeListener _listener;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                if (_broadcasting) return;
                _broadcasting = true;
                try
                {
                    _listener?.OnCheckedChanged(this, value);
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    OnCheckedChangedInternal?.Invoke(this, value);
                }
                finally { _broadcasting = false; }
            }
        }

        internal event Action<CompoundButton, bool> OnCheckedChangedInternal;
        /// <summary>
        /// Button drawables are ignored in this stub, unlike Android, which draws them as the check
        /// mark.
        /// </summary>
        public void SetButtonDrawable(Drawable drawable) { }
        public void SetButtonDrawable(int resId) { }
        public virtual void Toggle() => Checked = !Checked;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => _listener = listener;

        public override bool PerformClick()
        {
            // Android's CompoundButton toggles and returns whether the base click was handled;
            // this stub returns false without toggling when disabled and returns true otherwise.
            if (!Enabled) return false;
            Toggle();
            base.PerformClick();
            return true;
        }

        public interface IOnCheckedChangeListener : IJavaObject { void OnCheckedChanged(CompoundButton buttonView, bool isChecked); }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override void Toggle() { if (!Checked) base.Toggle(); }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ColorStateList ThumbTintList { get; set; }
        public ColorStateList TrackTintList { get; set; }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ToggleButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ImageView : View
    {
        Drawable _drawable;

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable => _drawable;
        public virtual void SetImageDrawable(Drawable drawable) => _drawable = drawable;
        public virtual void SetImageResource(int resId) => _drawable = resId == 0 ? null : Resources.Current.GetDrawable(resId);
        public virtual void SetImageBitmap(Bitmap bm) => _drawable = bm == null ? null : new BitmapDrawable(Resources.Current, bm);
        public virtual void SetImageURI(Net.Uri uri) => _drawable = uri == null ? null : new UriDrawable(uri);
        public ColorStateList ImageTintList { get; set; }
        public ColorFilter ColorFilter { get; private set; }
        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public void SetColorFilter(ColorFilter cf) => ColorFilter = cf;
        public void ClearColorFilter() => ColorFilter = null;
        ScaleType _scaleType = ScaleType.FitCenter;
        public virtual void SetScaleType(ScaleType scaleType) => _scaleType = scaleType;
        public virtual ScaleType GetScaleType() => _scaleType;
        public virtual Matrix ImageMatrix { get; set; } = new();
        protected virtual bool SetFrame(int l, int t, int r, int b) { Layout(l, t, r, b); return true; }

        /// <summary>ImageView.ScaleType as Xamarin nests it (a Java enum: one instance per value).</summary>
        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string _name;
            ScaleType(string name) { _name = name; }
            public static readonly ScaleType Matrix = new("MATRIX"), FitXy = new("FIT_XY"), FitStart = new("FIT_START"),
                FitCenter = new("FIT_CENTER"), FitEnd = new("FIT_END"), Center = new("CENTER"),
                CenterCrop = new("CENTER_CROP"), CenterInside = new("CENTER_INSIDE");
            public override string ToString() => _name;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }
        /// <summary>
        /// This constructor and the two below leave Focusable unset, whereas Android's ImageButton
        /// makes itself focusable in every constructor.
        /// </summary>
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p as LayoutParams ?? new LayoutParams(p);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams f) Gravity = f.Gravity; }
            /// <summary>
            /// Only margins are read from the attributes; Android's FrameLayout.LayoutParams also
            /// reads layout_gravity, so Gravity stays unspecified here.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { CopyMargins(attrs); }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);

            void CopyMargins(IAttributeSet attrs)
            {
                if (LayoutInflater.ReadLayoutParams(null, attrs) is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public const int Horizontal = 0;
        public const int Vertical = 1;
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public ShowDividers ShowDividers { get; set; }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            Orientation == Orientation.Horizontal ? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) : new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p as LayoutParams ?? new LayoutParams(p);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams l) { Weight = l.Weight; Gravity = l.Gravity; } }
            /// <summary>
            /// Margins and layout_weight are read but not layout_gravity, which Android's
            /// LinearLayout.LayoutParams also takes from the attributes.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (LayoutInflater.ReadLayoutParams(null, attrs) is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
                if (float.TryParse(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "layout_weight"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var w)) Weight = w;
            }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    [Flags]
    public enum ShowDividers { None = 0, Beginning = 1, Middle = 2, End = 4 }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            readonly Dictionary<LayoutRules, int> _rules = new();
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            /// <summary>
            /// Rules are only recorded; nothing here positions children by them, unlike Android's
            /// RelativeLayout.
            /// </summary>
            public void AddRule(LayoutRules verb) => _rules[verb] = -1;
            public void AddRule(LayoutRules verb, int subject) => _rules[verb] = subject;
        }
    }

    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15, AlignParentStart = 20, AlignParentEnd = 21 }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool FillViewport { get; set; }
        public bool SmoothScrollingEnabled { get; set; } = true;
        /// <summary>
        /// Jumps to the target at once instead of animating as Android does, then reports the
        /// scroll change from the old position.
        /// </summary>
        public void SmoothScrollTo(int x, int y) { var ox = ScrollX; var oy = ScrollY; ScrollTo(x, y); RaiseScrollChanged(x, y, ox, oy); }
        /// <summary>
        /// Always returns true and does not scroll, whereas Android scrolls to the top or bottom
        /// and returns whether the view moved.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    public class Space : View
    {
        public Space(Context context) : base(context) { }
        public Space(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Space(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        int _progress;
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual int Progress { get => _progress; set { var v = Math.Clamp(value, Min, Max); if (v == _progress) return; _progress = v; OnProgressChangedInternal(v); } }
        internal virtual void OnProgressChangedInternal(int progress) { }
        public virtual int Max { get; set; } = 100;
        public int Min { get; set; }
        public bool Indeterminate { get; set; }
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal override void OnProgressChangedInternal(int progress)
        {
            // FromUser is always true here, even for progress set from code, where Android passes
            // false.
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, true));
        }

        public interface IOnSeekBarChangeListener : IJavaObject
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    public class RatingBar : AbsSeekBar
    {
        float _rating;
        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RatingBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int NumStars { get; set; } = 5;
        public float StepSize { get; set; } = 0.5f;
        public float Rating
        {
            get => _rating;
            set
            {
                // The rating is clamped to 0..NumStars but not rounded to StepSize, and every
                // change reports FromUser as true, unlike Android.
                var v = Math.Clamp(value, 0, NumStars);
                if (v == _rating) return;
                _rating = v;
                RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, v, true));
            }
        }
        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser) { RatingBar = ratingBar; Rating = rating; FromUser = fromUser; }
            public RatingBar RatingBar { get; }
            public float Rating { get; }
            public bool FromUser { get; }
        }
    }

    public class RadioGroup : LinearLayout
    {
        int _checkedId = -1;
        IOnCheckedChangeListener _listener;
        bool _protect;

        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }
        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int CheckedRadioButtonId => _checkedId;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => _listener = listener;

        public void Check(int id)
        {
            if (id != -1 && id == _checkedId) return;
            _protect = true;
            foreach (var rb in Children.OfType<RadioButton>()) rb.Checked = rb.Id == id && id != -1;
            _protect = false;
            SetChecked(id);
        }

        public void ClearCheck() => Check(-1);

        void SetChecked(int id)
        {
            _checkedId = id;
            _listener?.OnCheckedChanged(this, id);
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            if (child is RadioButton rb)
            {
                if (rb.Id == -1) rb.Id = Content.Res.ResourceTable.IdFor("radio_" + rb.Handle.ToInt64());
                rb.OnCheckedChangedInternal += (b, isChecked) =>
                {
                    if (_protect || !isChecked) return;
                    _protect = true;
                    foreach (var other in Children.OfType<RadioButton>()) if (other != b) other.Checked = false;
                    _protect = false;
                    SetChecked(b.Id);
                };
                if (rb.Checked) Check(rb.Id);
            }
        }

        public interface IOnCheckedChangeListener : IJavaObject { void OnCheckedChanged(RadioGroup group, int checkedId); }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    // ---- adapters and adapter views ----

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        int ViewTypeCount { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        void RegisterDataSetObserver(Database.DataSetObserver observer);
        void UnregisterDataSetObserver(Database.DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<Database.DataSetObserver> _observers = new();
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual void NotifyDataSetChanged() { foreach (var o in _observers.ToArray()) o.OnChanged(); }
        public virtual void NotifyDataSetInvalidated() { foreach (var o in _observers.ToArray()) o.OnInvalidated(); }
        public virtual void RegisterDataSetObserver(Database.DataSetObserver observer) => _observers.Add(observer);
        public virtual void UnregisterDataSetObserver(Database.DataSetObserver observer) => _observers.Remove(observer);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    public class ArrayAdapter : BaseAdapter
    {
        protected readonly List<object> Items;
        readonly int _resource;
        readonly Context _context;
        public ArrayAdapter(Context context, int resource) { _context = context; _resource = resource; Items = new(); }
        public ArrayAdapter(Context context, int resource, IList objects) { _context = context; _resource = resource; Items = objects.Cast<object>().ToList(); }
        public override int Count => Items.Count;
        public override Java.Lang.Object GetItem(int position) => Items[position] as Java.Lang.Object ?? new Java.Lang.String(Items[position]?.ToString());
        public override long GetItemId(int position) => position;
        public void Add(object item) { Items.Add(item); NotifyDataSetChanged(); }
        public void Clear() { Items.Clear(); NotifyDataSetChanged(); }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The resource given to the constructor is ignored: each item is a plain TextView
            // showing the item's ToString, whereas Android inflates the resource layout.
            var tv = convertView as TextView ?? new TextView(_context);
            tv.Text = Items[position]?.ToString();
            return tv;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource) { }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, objects.ToList()) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, objects) { }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public const int InvalidPosition = -1;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public View EmptyView { get; set; }
        public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;
        public abstract IAdapter RawAdapter { get; }
        public int Count => RawAdapter?.Count ?? 0;
        public virtual void SetSelection(int position) => SelectItem(position);

        internal void SelectItem(int position)
        {
            SelectedItemPosition = position;
            // Android posts selection events and fires them only when the selection changes; here
            // ItemSelected or NothingSelected fires at once on every call, with a null view.
            if (position >= 0) ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, RawAdapter?.GetItemId(position) ?? position));
            else NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
        }

        readonly Dictionary<string, View> _itemViews = new();

        /// <summary>The layout pass: the adapter's views of the items stand as this list's children, as on Android, each
        /// made anew from the one laid out before in its place (the convert view), so the screen and the user's taps and
        /// typing reach the same views. Each item is keyed by its position ("g" and "g.c" in an expandable list); an item
        /// the adapter fails to make stands with its error instead.</summary>
        internal IReadOnlyList<(string Key, View View, string Error)> LayOutItems()
        {
            var laidOut = new List<(string Key, View View, string Error)>();
            foreach (var (key, make) in ItemSlots())
            {
                try { laidOut.Add((key, make(_itemViews.GetValueOrDefault(key)), null)); }
                catch (Exception e) { laidOut.Add((key, null, e.Message)); }
            }
            _itemViews.Clear();
            foreach (var item in laidOut.Where(i => i.View != null)) _itemViews[item.Key] = item.View;
            foreach (var child in Children.Where(c => !_itemViews.ContainsValue(c)).ToList()) RemoveView(child);
            foreach (var view in _itemViews.Values.Where(v => v.Parent == null)) AddView(view);
            return laidOut;
        }

        /// <summary>The key of an item view laid out in this list, else null.</summary>
        internal string KeyOf(View itemView) => _itemViews.FirstOrDefault(i => i.Value == itemView).Key;

        /// <summary>The items to lay out: their keys, and how each is made from the view laid out before in its place.</summary>
        internal virtual IEnumerable<(string Key, Func<View, View> Make)> ItemSlots()
        {
            for (var i = 0; i < Count; i++)
            {
                var position = i;
                yield return (position.ToString(), convertView => RawAdapter.GetView(position, convertView, this));
            }
        }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            var handled = false;
            if (ItemClick != null) { ItemClick(this, new ItemClickEventArgs(this, view, position, id)); handled = true; }
            return handled;
        }

        public interface IOnItemClickListener : IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        T _adapter;
        public virtual T Adapter { get => _adapter; set { _adapter = value; OnAdapterSet(); } }
        public override IAdapter RawAdapter => Adapter;
        internal virtual void OnAdapterSet() { }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ChoiceMode ChoiceMode { get; set; }
        /// <summary>
        /// Does nothing in this stub; Android scrolls the list to the position.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }
        /// <summary>
        /// Never raised in this stub.
        /// </summary>
        public event EventHandler<ScrollEventArgs> Scroll;
        public class ScrollEventArgs : EventArgs { }
    }

    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ExpandableListView : ListView
    {
        readonly HashSet<int> _expanded = new();
        IExpandableListAdapter _adapter;

        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ExpandableListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IExpandableListAdapter ExpandableListAdapter => _adapter;
        /// <summary>
        /// The expandable adapter is kept apart from Adapter, which stays as it was; Android's
        /// ExpandableListView wraps it into the list's own adapter.
        /// </summary>
        public virtual void SetAdapter(IExpandableListAdapter adapter) => _adapter = adapter;
        public bool IsGroupExpanded(int groupPosition) => _expanded.Contains(groupPosition);
        public event EventHandler<GroupClickEventArgs> GroupClick;
        public event EventHandler<ChildClickEventArgs> ChildClick;
        public event EventHandler<GroupExpandEventArgs> GroupExpand;
        public event EventHandler<GroupCollapseEventArgs> GroupCollapse;

        public bool ExpandGroup(int groupPosition) => ExpandGroup(groupPosition, false);

        public bool ExpandGroup(int groupPosition, bool animate)
        {
            if (!_expanded.Add(groupPosition)) return false;
            _adapter?.OnGroupExpanded(groupPosition);
            GroupExpand?.Invoke(this, new GroupExpandEventArgs(groupPosition));
            return true;
        }

        public bool CollapseGroup(int groupPosition)
        {
            if (!_expanded.Remove(groupPosition)) return false;
            _adapter?.OnGroupCollapsed(groupPosition);
            GroupCollapse?.Invoke(this, new GroupCollapseEventArgs(groupPosition));
            return true;
        }

        internal override IEnumerable<(string Key, Func<View, View> Make)> ItemSlots()
        {
            for (var g = 0; g < (_adapter?.GroupCount ?? 0); g++)
            {
                var group = g;
                var expanded = IsGroupExpanded(group);
                yield return (group.ToString(), convertView => _adapter.GetGroupView(group, expanded, convertView, this));
                if (!expanded) continue;
                var n = _adapter.GetChildrenCount(group);
                for (var c = 0; c < n; c++)
                {
                    var child = c;
                    yield return ($"{group}.{child}", convertView => _adapter.GetChildView(group, child, child == n - 1, convertView, this));
                }
            }
        }

        /// <summary>A tap on a group header: its click handlers, else expand/collapse.</summary>
        internal void PerformGroupClick(View v, int groupPosition)
        {
            if (GroupClick != null)
            {
                // The group position stands in for the id here, where Android passes the adapter's
                // group id.
                var a = new GroupClickEventArgs(true, this, v, groupPosition, groupPosition);
                GroupClick(this, a);
                if (a.Handled) return;
            }
            if (IsGroupExpanded(groupPosition)) CollapseGroup(groupPosition); else ExpandGroup(groupPosition);
        }

        internal bool PerformChildClick(View v, int groupPosition, int childPosition)
        {
            if (ChildClick == null) return false;
            // The child position stands in for the id here, where Android passes the adapter's
            // child id.
            var a = new ChildClickEventArgs(true, this, v, groupPosition, childPosition, childPosition);
            ChildClick(this, a);
            return a.Handled;
        }

        public class GroupClickEventArgs : EventArgs
        {
            public GroupClickEventArgs(bool handled, ExpandableListView parent, View v, int groupPosition, long id) { Handled = handled; Parent = parent; ClickedView = v; GroupPosition = groupPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public long Id { get; }
        }

        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(bool handled, ExpandableListView parent, View v, int groupPosition, int childPosition, long id) { Handled = handled; Parent = parent; ClickedView = v; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
        }

        public class GroupExpandEventArgs : EventArgs { public GroupExpandEventArgs(int groupPosition) { GroupPosition = groupPosition; } public int GroupPosition { get; } }
        public class GroupCollapseEventArgs : EventArgs { public GroupCollapseEventArgs(int groupPosition) { GroupPosition = groupPosition; } public int GroupPosition { get; } }
    }

    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        int GetChildrenCount(int groupPosition);
        Java.Lang.Object GetGroup(int groupPosition);
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetGroupId(int groupPosition);
        long GetChildId(int groupPosition, int childPosition);
        bool HasStableIds { get; }
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
        void OnGroupExpanded(int groupPosition);
        void OnGroupCollapsed(int groupPosition);
        void RegisterDataSetObserver(Database.DataSetObserver observer);
        void UnregisterDataSetObserver(Database.DataSetObserver observer);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        readonly List<Database.DataSetObserver> _observers = new();
        protected BaseExpandableListAdapter() { }
        protected BaseExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int GroupCount { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract bool HasStableIds { get; }
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public virtual void OnGroupExpanded(int groupPosition) { }
        public virtual void OnGroupCollapsed(int groupPosition) { }
        public virtual void NotifyDataSetChanged() { foreach (var o in _observers.ToArray()) o.OnChanged(); }
        public virtual void NotifyDataSetInvalidated() { foreach (var o in _observers.ToArray()) o.OnInvalidated(); }
        public virtual void RegisterDataSetObserver(Database.DataSetObserver observer) => _observers.Add(observer);
        public virtual void UnregisterDataSetObserver(Database.DataSetObserver observer) => _observers.Remove(observer);
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 ? Adapter?.GetItem(SelectedItemPosition) : null;
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void SetSelection(int position, bool animate) => SetSelection(position);
    }

    // ---- popup menu, toast ----

    public class PopupMenu : Java.Lang.Object
    {
        readonly Menu _menu = new();
        IOnMenuItemClickListener _listener;

        public PopupMenu(Context context, View anchor) { Context = context; Anchor = anchor; }
        public PopupMenu(Context context, View anchor, GravityFlags gravity) : this(context, anchor) { Gravity = gravity; }
        /// <summary>
        /// The style attribute and style resource are ignored in this stub.
        /// </summary>
        public PopupMenu(Context context, View anchor, GravityFlags gravity, int popupStyleAttr, int popupStyleRes) : this(context, anchor) { Gravity = gravity; }

        public Context Context { get; }
        public View Anchor { get; }
        public IMenu Menu => _menu;
        public MenuInflater MenuInflater => new(Context);
        public GravityFlags Gravity { get; set; }
        public void Inflate(int menuRes) => MenuInflater.Inflate(menuRes, _menu);
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;
        public void SetOnMenuItemClickListener(IOnMenuItemClickListener listener) => _listener = listener;

        public void Show() => Device.Phone.ShowPopup(this);
        public void Dismiss() { Device.Phone.HidePopup(this); DismissEvent?.Invoke(this, new DismissEventArgs(this)); }

        internal IList<IMenuItem> VisibleItems => _menu.Items.Where(i => i.IsVisible).Cast<IMenuItem>().ToList();

        internal void Choose(IMenuItem item)
        {
            Device.Phone.HidePopup(this);
            if (item is MenuItem mi && mi.ClickListener?.OnMenuItemClick(item) == true) return;
            if (_listener?.OnMenuItemClick(item) == true) return;
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, item));
        }

        public interface IOnMenuItemClickListener : IJavaObject { bool OnMenuItemClick(IMenuItem item); }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }

        public class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(PopupMenu menu) { Menu = menu; }
            public PopupMenu Menu { get; }
        }
    }

    public class PopupWindow : Java.Lang.Object
    {
        /// <summary>
        /// Width, height and focusability are ignored; showing only sets IsShowing, and nothing is
        /// drawn.
        /// </summary>
        public PopupWindow(View contentView, int width, int height) { ContentView = contentView; }
        public PopupWindow(View contentView, int width, int height, bool focusable) { ContentView = contentView; }
        public View ContentView { get; set; }
        public bool IsShowing { get; private set; }
        public float Elevation { get; set; }
        /// <summary>
        /// The background is ignored in this stub.
        /// </summary>
        public void SetBackgroundDrawable(Drawable background) { }
        public void ShowAsDropDown(View anchor) => IsShowing = true;
        public void ShowAsDropDown(View anchor, int xoff, int yoff) => IsShowing = true;
        public void Dismiss() => IsShowing = false;
    }

    public class Toast : Java.Lang.Object
    {
        readonly string _text;
        Toast(string text) { _text = text; }
        /// <summary>
        /// Context and duration are ignored; Show hands only the text to the device.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new(text);
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => new(text?.ToString());
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new(Resources.Current.GetString(resId));
        public void Show() => Device.Phone.ShowToast(_text);
        /// <summary>
        /// Does nothing here, while Android hides a toast that is showing.
        /// </summary>
        public void Cancel() { }
        /// <summary>
        /// Gravity and offsets are ignored in this stub.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}
