/*
 * Builds a colored, comma-separated summary of selected price tag formats, showing each name
 * followed by its quantity in parentheses in a second color.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using AndroidX.Core.Content;
using Assistant.Data.Entities.Documents.PriceLabels;
using RENRILIO.Converters;

namespace Assistant.Droid.Converters
{
    public sealed class SelectedFormatsToAttributedStringConverter
        : GenericConverter<IList<MutablePriceTagFormatEntity>, Java.Lang.ICharSequence>
    {
        /// <summary>
        /// Fallback color resource id, used when GetSpannableString receives a non-positive id.
        /// </summary>
        private const int DefaultColorId = 17170451;

        public SelectedFormatsToAttributedStringConverter()
            : base(Convert)
        {
        }

        private static Java.Lang.ICharSequence Convert(IList<MutablePriceTagFormatEntity> selectedFormatEntities)
        {
            // Use SpannableStringBuilder
            var spannable = new SpannableStringBuilder();

            foreach (var item in selectedFormatEntities)
            {
                // The separator is prepended only when text already exists, so formats A with 2
                // and B with 5 render as "A (2), B (5)" with no leading comma. An empty list
                // yields an empty sequence.
                var name    = spannable.Length() > 0 ? ", " + item.Name : item.Name;
                var nameSet = GetSpannableString(name, Resource.Color.text_color);
                var amount  = GetSpannableString($" ({item.Quantity})", Resource.Color.edit_background);

                spannable.Append(nameSet);
                spannable.Append(amount);
            }

            // SubSequenceFormatted copies the full range into an ICharSequence that keeps the
            // color spans.
            return spannable.SubSequenceFormatted(0, spannable.Length());

            static SpannableString GetSpannableString(string sourceString, int colorId)
            {
                // The color is resolved against the application context on every call.
                // ExclusiveExclusive stops the span from spreading onto text appended directly
                // next to it.
                colorId = colorId > 0 ? colorId : DefaultColorId;
                var source = new SpannableString(sourceString);
                var stringColor = ContextCompat.GetColor(Android.App.Application.Context, colorId);
                var foregroundColor = new ForegroundColorSpan(new Color(stringColor));

                source.SetSpan(foregroundColor, 0, source.Length(), SpanTypes.ExclusiveExclusive);

                return source;
            }
        }
    }
}
