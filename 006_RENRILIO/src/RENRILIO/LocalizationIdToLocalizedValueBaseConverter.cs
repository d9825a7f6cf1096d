/*
 * A binding converter that looks up a resource string by the id given as the converter parameter.
 * It uses the subclass's CultureInfo rather than the culture the binding passes in.
 */
using RENRILIO.Extensions;
using MvvmCross.Converters;
using System;
using System.Globalization;
using System.Resources;

namespace RENRILIO.Localization.Converters
{
    public abstract class LocalizationIdToLocalizedValueBaseConverter : MvxValueConverter<ResourceManager, string>
    {
        public abstract CultureInfo CultureInfo { get; }

        protected override string Convert(ResourceManager resourceManager, Type targetType, object parameter, CultureInfo culture)
        {
            var localizationId = parameter as string;

            if (localizationId.IsNotEmpty())
            {
                return resourceManager.GetString(localizationId, this.CultureInfo);
            }

            // A parameter that is not a string (the cast gives null) or that fails IsNotEmpty
            // falls through to the base converter.
            return base.Convert(resourceManager, targetType, parameter, culture);
        }
    }
}
