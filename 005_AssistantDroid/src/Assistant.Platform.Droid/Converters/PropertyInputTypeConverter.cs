/*
 * Translates the app's property input kinds into the Android keyboard input types used by edit
 * fields.
 */
using System;
using Assistant.Data.Enums.Services;
using RENRILIO.Converters;
using PropertyType = Android.Text.InputTypes;

namespace Assistant.Droid.Converters
{
    public class PropertyInputTypeConverter
        : GenericConverter<PropertyInputType, PropertyType>
    {
        public PropertyInputTypeConverter()
            : base(Convert)
        {
        }

        private static PropertyType Convert(PropertyInputType inputType)
        {
            // Amount and Quantity share the numeric class, and any enum member not named here
            // throws ArgumentOutOfRangeException instead of falling back to a default keyboard.
            return inputType switch
            {
                PropertyInputType.Amount => PropertyType.ClassNumber,
                PropertyInputType.Quantity => PropertyType.ClassNumber,
                PropertyInputType.Text => PropertyType.ClassText,
                PropertyInputType.DateTime => PropertyType.NumberFlagDecimal,
                PropertyInputType.CheckBox => PropertyType.ClassPhone,
                _ => throw new ArgumentOutOfRangeException(nameof(inputType), inputType, null),
            };
        }
    }
}
