// Stand-in for the Android platform (Mono.Android): Android.Text (editing events, spans, input types, HTML to text),
// Android.Text.Method, Android.Text.Style.
using System.Collections;
using System.Text.RegularExpressions;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
        TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagAutoCorrect = 32768, TextFlagMultiLine = 131072, TextFlagNoSuggestions = 524288,
        TextVariationUri = 16, TextVariationEmailAddress = 32, TextVariationPersonName = 96, TextVariationPassword = 128, TextVariationVisiblePassword = 144,
        NumberFlagSigned = 4096, NumberFlagDecimal = 8192, NumberVariationPassword = 16,
        DatetimeVariationDate = 16, DatetimeVariationTime = 32
    }

    [Flags]
    public enum SpanTypes { InclusiveExclusive = 17, InclusiveInclusive = 18, ExclusiveExclusive = 33, ExclusiveInclusive = 34, Paragraph = 51 }

    public interface IEditable : Java.Lang.ICharSequence
    {
        void Clear();
        IEditable Append(string text);
        IEditable Replace(int st, int en, string text);
        IEditable Insert(int where, string text);
        IEditable Delete(int st, int en);
        IInputFilter[] GetFilters();
        void SetFilters(IInputFilter[] filters);
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public interface IInputFilter : IJavaObject
    {
        Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public interface ISpanned : Java.Lang.ICharSequence { }
    public interface ISpannable : ISpanned { void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags); }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount) { Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    /// <summary>Text with spans; the spans are kept (for the screen only the characters matter).</summary>
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        protected string Value;
        internal readonly List<(Java.Lang.Object what, int start, int end)> Spans = new();
        public SpannableString(string source) { Value = source ?? ""; }
        public SpannableString(Java.Lang.ICharSequence source) { Value = source?.ToString() ?? ""; }
        /// <summary>
        /// The flags are ignored, every call adds another entry even for an object that is already
        /// set, and the range is not checked. Android honours the flags, moves an already-set span,
        /// and throws on an out-of-range span.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end));
        public char CharAt(int index) => Value[index];
        public int Length() => Value.Length;
        /// <summary>
        /// The new string carries no spans here, whereas Android copies the spans that overlap the
        /// range.
        /// </summary>
        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end) => new SpannableString(Value.Substring(start, end - start));
        public override string ToString() => Value;
        public IEnumerator<char> GetEnumerator() => Value.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SpannableStringBuilder : SpannableString, IEditable
    {
        public SpannableStringBuilder() : base("") { }
        public SpannableStringBuilder(string text) : base(text) { }
        public SpannableStringBuilder(Java.Lang.ICharSequence text) : base(text) { }
        public SpannableStringBuilder Append(Java.Lang.ICharSequence text) { Value += text?.ToString(); return this; }
        public SpannableStringBuilder Append(string text) { Value += text; return this; }
        public SpannableStringBuilder Append(char text) { Value += text; return this; }
        public SpannableStringBuilder Append(Java.Lang.ICharSequence text, Java.Lang.Object what, SpanTypes flags)
        {
            var start = Value.Length;
            Value += text?.ToString();
            SetSpan(what, start, Value.Length, flags);
            return this;
        }
        public SpannableStringBuilder Append(string text, Java.Lang.Object what, SpanTypes flags) => Append(new Java.Lang.String(text), what, flags);
        IEditable IEditable.Append(string text) => Append(text);
        public void Clear() => Value = "";
        /// <summary>
        /// Spans keep their old offsets and no filters or text watchers run, unlike Android, which
        /// shifts spans and applies input filters on each edit.
        /// </summary>
        public IEditable Replace(int st, int en, string text) { Value = Value.Substring(0, st) + text + Value.Substring(en); return this; }
        public IEditable Insert(int where, string text) => Replace(where, where, text);
        public IEditable Delete(int st, int en) => Replace(st, en, "");
        /// <summary>
        /// Filters are not kept here: SetFilters discards its argument and GetFilters returns an
        /// empty array. Android stores the filters and applies them.
        /// </summary>
        public IInputFilter[] GetFilters() => Array.Empty<IInputFilter>();
        public void SetFilters(IInputFilter[] filters) { }
    }

    [Flags]
    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    /// <summary>HTML to plain text: tags dropped, breaks and paragraphs as new lines, entities decoded.</summary>
    public static class Html
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        /// <summary>
        /// The flags are ignored and the result has no spans, so bold, links and other styling are
        /// lost. Android returns styled spans and, in legacy mode, separates blocks with blank
        /// lines.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var s = source ?? "";
            s = Regex.Replace(s, @"<\s*br\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</\s*(p|div|li|h\d)\s*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]+>", "");
            s = System.Net.WebUtility.HtmlDecode(s);
            return new Spanned(s.Trim('\n'));
        }

        sealed class Spanned : SpannableString, ISpanned
        {
            public Spanned(string text) : base(text) { }
        }
    }

    public class TextPaint : Paint
    {
        public TextPaint() { }
        public TextPaint(PaintFlags flags) { Flags = flags; }
        /// <summary>
        /// Width is a fixed estimate of half the text size per character, so 10 characters at size
        /// 20 give 100; Android measures the typeface's glyphs.
        /// </summary>
        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.5f;
    }

    public class Layout : Java.Lang.Object
    {
        public enum Alignment { AlignNormal = 0, AlignOpposite = 1, AlignCenter = 2 }
        protected Layout() { }
        public int Width { get; protected set; }
        public int Height { get; protected set; }
        public int LineCount { get; protected set; } = 1;
        public virtual void Draw(Canvas canvas) { }
    }

    public class StaticLayout : Layout
    {
        public StaticLayout(Java.Lang.ICharSequence source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
            : this(source?.ToString(), paint, width, align, spacingmult, spacingadd, includepad) { }

        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        {
            Text = source ?? "";
            Width = width;
            // Lines are counted only at '\n', with no wrapping to the width, and the spacing and
            // padding arguments are ignored, unlike Android's StaticLayout.
            LineCount = Text.Split('\n').Length;
            Height = (int)(LineCount * (paint?.TextSize ?? 14) * 1.2f);
        }

        public string Text { get; }
        public override void Draw(Canvas canvas) => canvas?.DrawText(Text, 0, 0, null);
    }

    public static class TextUtils
    {
        public enum TruncateAt { Start = 0, Middle = 1, End = 2, Marquee = 3 }
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
        public static bool IsEmpty(Java.Lang.ICharSequence str) => str == null || str.Length() == 0;
        public static string Join(string delimiter, IEnumerable<string> tokens) => string.Join(delimiter, tokens);
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod : IJavaObject
    {
        Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, View view);
        void OnFocusChanged(View view, Java.Lang.ICharSequence sourceText, bool focused, FocusSearchDirection direction, Rect previouslyFocusedRect);
    }

    public interface IMovementMethod : IJavaObject { }
    public interface IKeyListener : IJavaObject { }

    public class ReplacementTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public virtual Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, View view) => source;
        public virtual void OnFocusChanged(View view, Java.Lang.ICharSequence sourceText, bool focused, FocusSearchDirection direction, Rect previouslyFocusedRect) { }
    }

    /// <summary>Shows a password as dots.</summary>
    public class PasswordTransformationMethod : ReplacementTransformationMethod
    {
        static PasswordTransformationMethod _instance;
        public PasswordTransformationMethod() { }
        public static PasswordTransformationMethod Instance => _instance ??= new PasswordTransformationMethod();
        public override Java.Lang.ICharSequence GetTransformationFormatted(Java.Lang.ICharSequence source, View view) =>
            new Java.Lang.String(new string('\u2022', source?.Length() ?? 0));
    }

    public class HideReturnsTransformationMethod : ReplacementTransformationMethod
    {
        static HideReturnsTransformationMethod _instance;
        public static HideReturnsTransformationMethod Instance => _instance ??= new HideReturnsTransformationMethod();
    }

    public class SingleLineTransformationMethod : ReplacementTransformationMethod
    {
        static SingleLineTransformationMethod _instance;
        /// <summary>
        /// Text passes through unchanged here; Android replaces line breaks so the text shows on
        /// one line.
        /// </summary>
        public static SingleLineTransformationMethod Instance => _instance ??= new SingleLineTransformationMethod();
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        static LinkMovementMethod _instance;
        public static LinkMovementMethod Instance => _instance ??= new LinkMovementMethod();
    }

    public class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        /// <summary>
        /// The arguments are ignored and a new listener that restricts nothing is returned; Android
        /// limits input to the accepted characters.
        /// </summary>
        public static DigitsKeyListener GetInstance(string accepted) => new();
        public static DigitsKeyListener GetInstance(bool sign, bool @decimal) => new();
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        /// <summary>
        /// Returns the same object, whereas Android returns a new wrapper around it.
        /// </summary>
        public static CharacterStyle Wrap(CharacterStyle cs) => cs;
    }

    public abstract class MetricAffectingSpan : CharacterStyle
    {
    }

    public class TextAppearanceSpan : MetricAffectingSpan
    {
        public TextAppearanceSpan(string family, TypefaceStyle style, int size, ColorStateList color, ColorStateList linkColor)
        {
            Family = family; TextStyle = style; TextSize = size; TextColor = color; LinkTextColor = linkColor;
        }
        /// <summary>
        /// Reads no attributes, so every property stays at its default; Android loads them from the
        /// appearance style.
        /// </summary>
        public TextAppearanceSpan(Content.Context context, int appearance) { }
        public string Family { get; }
        public TypefaceStyle TextStyle { get; }
        public int TextSize { get; }
        public ColorStateList TextColor { get; }
        public ColorStateList LinkTextColor { get; }
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color.ToArgb(); }
        public ForegroundColorSpan(int color) { ForegroundColor = color; }
        public int ForegroundColor { get; }
    }

    public class BackgroundColorSpan : CharacterStyle
    {
        public BackgroundColorSpan(Color color) { BackgroundColor = color.ToArgb(); }
        public BackgroundColorSpan(int color) { BackgroundColor = color; }
        public int BackgroundColor { get; }
    }

    public class StyleSpan : MetricAffectingSpan
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
    }

    public class AbsoluteSizeSpan : MetricAffectingSpan
    {
        public AbsoluteSizeSpan(int size) { Size = size; }
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; Dip = dip; }
        public int Size { get; }
        public bool Dip { get; }
    }

    public class RelativeSizeSpan : MetricAffectingSpan
    {
        public RelativeSizeSpan(float proportion) { SizeChange = proportion; }
        public float SizeChange { get; }
    }

    public class TypefaceSpan : MetricAffectingSpan
    {
        public TypefaceSpan(string family) { Family = family; }
        public TypefaceSpan(Typeface typeface) { Typeface = typeface; }
        public string Family { get; }
        public Typeface Typeface { get; }
    }
}
