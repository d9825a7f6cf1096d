/*
 * Adds fluent MvvmCross binding helpers. One binds a target to a localized string chosen by id.
 * The others wrap a bool mapping or plain delegates in a GenericConverter.
 */
using System;
using System.Linq.Expressions;
using Assistant.Converters;
using RENRILIO.Converters;
using RENRILIO.Localization.ViewModels;
using MvvmCross.Binding.BindingContext;

namespace Assistant.Extensions
{
    public static class BindingDescriptionExtensions
    {
        /// <summary>
        /// Binds one way to the view model's ResourceManager and gives localizationId to the
        /// converter as its parameter. The converter therefore produces the localized value from
        /// the current ResourceManager whenever the binding updates.
        /// </summary>
        public static void ToLocalizationId<TTarget, TSource>(this MvxFluentBindingDescription<TTarget, TSource> bindingDescription, string localizationId)
            where TTarget : class
            where TSource : IResourceOwner
        {
            bindingDescription
                .To(vm => ((IResourceOwner)vm).ResourceManager)
                .WithConversion<LocalizationIdToLocalizedValueConverter>(localizationId)
                .OneWay();
        }

        /// <summary>
        /// No convert-back function is given, so the mapping only runs from the source bool to the
        /// target.
        /// </summary>
        public static MvxFluentBindingDescription<TTarget, TSource> WithBoolConversion<TTarget, TSource, TTo>(
            this MvxFluentBindingDescription<TTarget, TSource> bindingDescription,
            TTo trueValue,
            TTo falseValue)
            where TTarget : class
        {
            return bindingDescription.WithConversion(
                new GenericConverter<bool, TTo>(sourceValue => sourceValue ? trueValue : falseValue));
        }

        public static MvxFluentBindingDescription<TTarget, TSource> WithConversion<TTarget, TSource, TFrom, TTo>(
            this MvxFluentBindingDescription<TTarget, TSource> bindingDescription,
            Func<TFrom, TTo> convertFunc,
            Func<TTo, TFrom> convertBackFunc = null)
            where TTarget : class
        {
            // C# prefers an applicable instance method over an extension, so this call goes to the
            // binding description's own WithConversion rather than back into this method.
            return bindingDescription.WithConversion(new GenericConverter<TFrom, TTo>(convertFunc, convertBackFunc));
        }
    }
}
