/*
 * Base for converters that turn text with '%' markers into a styled value; subclasses build the
 * result from the marked ranges.
 */
using RENRILIO.Data;
using RENRILIO.DataBindings.Bindings.Converters.Abstract;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using MvvmCross.Converters;
using System.Collections.Generic;

namespace RENRILIO.Converters
{
    public abstract class StringToAttributedStringConverter<TTo, TParameter> : MvxValueConverter<string, TTo>, IDataBindingValueConverter<string, TTo, TParameter>
    {
        protected override TTo Convert(string text, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Empty input short-circuits to default(TTo) without calling the subclass.
            if (text.IsEmpty())
                return default(TTo);

            // Ranges are read while the '%' markers are still present. The next line removes every
            // '%', so the subclass receives text without markers.
            var textRanges = text.GetTextRanges('%');
            text = text.Replace('%'.ToString(), string.Empty);

            // The cast requires the binding parameter to be a TParameter, or null for a reference
            // type.
            var result = GetAttributedString(textRanges, text, (TParameter)parameter);
            return result;
        }

        /// <summary>
        /// Typed overloads for direct use; they run the protected pipeline with typeof(TTo) and the
        /// current culture.
        /// </summary>
        public TTo Convert(string value, TParameter parameter)
            => Convert(value, typeof(TTo), parameter, System.Globalization.CultureInfo.CurrentCulture);

        public string ConvertBack(TTo value, TParameter parameter)
            => ConvertBack(value, typeof(TTo), parameter, System.Globalization.CultureInfo.CurrentCulture);

        protected abstract TTo GetAttributedString(IList<TextRange> textRanges, string text, TParameter parameter);
    }
}
