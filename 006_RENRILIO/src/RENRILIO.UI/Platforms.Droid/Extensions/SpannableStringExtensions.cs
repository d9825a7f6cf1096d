/*
 * SetSpans applies each given span over the same start and end range. Character styles are wrapped
 * first because one style object can cover only one region of a Spanned. Wrapping creates a
 * distinct object with the same effect, so a shared style can mark many ranges.
 */
using Android.Text;
using Android.Text.Style;

using Java.Lang;
using Object = Java.Lang.Object;

namespace RENRILIO.UI.Platforms.Droid.Extensions
{
    public static class SpannableStringExtensions
    {
        public static void SetSpans(
            this SpannableString spannableString,
            int start,
            int end,
            SpanTypes flags,
            params Object[] spans
        )
        {
            foreach (var span in spans)
            {
                var spanToApply = WrapSpan(span);
                spannableString.SetSpan(spanToApply, start, end, flags);
            }
        }

        private static Object WrapSpan(Object span)
        {
            if (span is CharacterStyle spanStyle)
            {
                // Falls back to the original span if Wrap returns null.
                return CharacterStyle.Wrap(spanStyle) ?? span;
            }

            return span;
        }
    }
}
