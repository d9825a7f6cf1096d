/*
 * Builds a SpannableString from the text. Every supplied span is applied to every text range,
 * using exclusive-exclusive bounds, so text typed at a range edge is not styled. With no ranges,
 * the plain text is returned.
 */
using Android.Text;

using RENRILIO.Converters;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.Extensions;

using System.Collections.Generic;
using System.Linq;

using Java.Lang;

using Object = Java.Lang.Object;

namespace RENRILIO.UI.Platforms.Droid.Converters
{
    public class StringToSpannableStringConverter
        : StringToAttributedStringConverter<ICharSequence, IEnumerable<Object>>
    {
        protected override ICharSequence GetAttributedString(
            IList<Data.TextRange> textRanges,
            string text,
            IEnumerable<Object> spansList
        )
        {
            var spannable = new SpannableString(text);

            if (textRanges.IsNotEmpty())
            {
                // Materialized once so the span sequence is not enumerated again for each range.
                var spanArray = spansList.ToArray();
                foreach (var textRange in textRanges)
                {
                    // SetSpans wraps character styles, so the same span objects can be reused
                    // across several ranges.
                    spannable.SetSpans(textRange.Start, textRange.End, SpanTypes.ExclusiveExclusive, spanArray);
                }
            }

            return spannable;
        }
    }
}
