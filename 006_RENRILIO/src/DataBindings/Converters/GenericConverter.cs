/*
 * Adapts plain delegates into MvvmCross value converters, ignoring the target type, parameter and
 * culture.
 */
using RENRILIO.Exceptions;
using MvvmCross.Converters;
using MvvmCross.ViewModels;
using System;
using System.Globalization;
using RENRILIO.Extensions;

namespace RENRILIO.Converters
{
    public class GenericConverter<TFrom, TTo> : MvxValueConverter<TFrom, TTo>
    {
        private readonly Func<TFrom, TTo> convertFunc;
        private readonly Func<TTo, TFrom> convertBackFunc;

        public GenericConverter(Func<TFrom, TTo> convertFunc, Func<TTo, TFrom> convertBackFunc = null)
        {
            this.convertFunc = convertFunc;
            this.convertBackFunc = convertBackFunc;
        }

        /// <summary>
        /// Not wrapped in try, so an exception from convertFunc leaves this method.
        /// </summary>
        protected sealed override TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
            => convertFunc(value);

        protected sealed override TFrom ConvertBack(TTo value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // One-way converters omit convertBackFunc. A reverse conversion then goes through
            // ThrowThenHandle and returns whatever it yields as TFrom.
            if (convertBackFunc == null)
                return new ShouldNotBeNullException(nameof(convertBackFunc)).ThrowThenHandle<TFrom>();

            return convertBackFunc(value);
        }
    }
}
