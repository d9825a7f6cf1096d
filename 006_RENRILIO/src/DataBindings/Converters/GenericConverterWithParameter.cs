/*
 * The same delegate adapter as the two-argument GenericConverter, except that the delegates also
 * receive the binding parameter, which must be a TParameter. Failures, including exceptions thrown
 * by the delegates themselves, are passed to Handle and turned into the type's default value
 * instead of propagating to the binding.
 */
using RENRILIO.Exceptions;
using MvvmCross.Converters;
using System;
using System.Globalization;
using RENRILIO.Extensions;

namespace RENRILIO.Converters
{
    public class GenericConverter<TFrom, TParameter, TTo> : MvxValueConverter<TFrom, TTo>
    {
        private readonly Func<TFrom, TParameter, TTo> convertFunc;
        private readonly Func<TTo, TParameter, TFrom> convertBackFunc;

        public GenericConverter(Func<TFrom, TParameter, TTo> convertFunc, Func<TTo, TParameter, TFrom> convertBackFunc = null)
        {
            this.convertFunc = convertFunc;
            this.convertBackFunc = convertBackFunc;
        }

        protected sealed override TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A missing or wrongly typed parameter, e.g. the string "5" where TParameter is
                // int, raises the ArgumentException below. It is caught here and yields
                // default(TTo), which is false for bool.
                if (parameter != null && parameter is TParameter typedParameter)
                {
                    return convertFunc(value, typedParameter);
                }

                throw new ArgumentException("Parameter is null or not of " + typeof(TParameter).Name + " type.");
            }
            catch (Exception ex)
            {
                ex.Handle();
                return default;
            }
        }

        protected sealed override TFrom ConvertBack(TTo value, Type targetType, object parameter,
            CultureInfo culture)
        {
            try
            {
                // Inside the try, so whatever ThrowThenHandle does is also covered by the catch
                // below.
                if (convertBackFunc == null)
                    return new ShouldNotBeNullException(nameof(convertBackFunc)).ThrowThenHandle<TFrom>();

                if (parameter != null && parameter is TParameter typedParameter)
                {
                    return convertBackFunc(value, typedParameter);
                }

                throw new ArgumentException("Parameter is null or not of " + typeof(TParameter).Name + " type.");
            }
            catch (Exception ex)
            {
                ex.Handle();
                return default;
            }
        }
    }
}
