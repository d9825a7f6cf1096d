// Stand-in for MvvmCross (MvvmCross.Converters) and MvvmCross.Plugin.Color (MvvmCross.Plugin.Color): value converters
// used by bindings, the hex colour parser and colour converters (System.Drawing.Color, or the platform's native
// colour when the platform registered an IMvxNativeColor).
using System.Drawing;
using System.Globalization;
using MvvmCross.Converters;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture);

        object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture);
    }

    /// <summary>Result of a converter meaning "leave the target as it is".</summary>
    public static class MvxBindingConstant
    {
        public static readonly object UnsetValue = new();
    }

    /// <summary>Typed converter: a source value that is not a <typeparamref name="TFrom"/> leaves the target unset.</summary>
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        object? IMvxValueConverter.Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (!MvxConverterValues.TryCast<TFrom>(value, out var from))
                return MvxBindingConstant.UnsetValue;
            return Convert(from, targetType, parameter, culture);
        }

        object? IMvxValueConverter.ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (!MvxConverterValues.TryCast<TTo>(value, out var to))
                return MvxBindingConstant.UnsetValue;
            return ConvertBack(to, targetType, parameter, culture);
        }

        /// <summary>
        /// Convert and ConvertBack that are not overridden return default in this stub, unlike
        /// MvvmCross, where they throw NotImplementedException.
        /// </summary>
        protected virtual TTo Convert(TFrom value, Type targetType, object? parameter, CultureInfo culture) => default!;

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object? parameter, CultureInfo culture) => default!;
    }

    internal static class MvxConverterValues
    {
        public static bool TryCast<T>(object? value, out T result)
        {
            if (value is T typed)
            {
                result = typed;
                return true;
            }
            if (value == null && default(T) == null)
            {
                result = default!;
                return true;
            }
            if (value != null && MvvmCross.Binding.MvxBindingValueCoercion.TryCoerce(value, typeof(T), out var coerced) && coerced is T converted)
            {
                result = converted;
                return true;
            }
            result = default!;
            return false;
        }
    }
}

namespace MvvmCross.Plugin.Color
{
    /// <summary>Turns a System.Drawing.Color into the platform's colour object (registered by the platform).</summary>
    public interface IMvxNativeColor
    {
        object ToNative(System.Drawing.Color color);
    }

    public static class MvxHexParser
    {
        /// <summary>Parses "#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB" (the '#' may be left out).</summary>
        public static System.Drawing.Color ColorFromHexString(string hex)
        {
            if (hex == null)
                throw new ArgumentNullException(nameof(hex));
            var digits = hex.Trim().TrimStart('#');
            if (digits.Length == 3 || digits.Length == 4)
                digits = string.Concat(digits.Select(c => new string(c, 2)));
            if (digits.Length == 6)
                digits = "FF" + digits;
            if (digits.Length != 8 || !uint.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
                throw new FormatException($"Not a hex colour: '{hex}'");
            return System.Drawing.Color.FromArgb(unchecked((int)argb));
        }
    }

    internal static class MvxNativeColors
    {
        /// <summary>The colour as the target wants it: System.Drawing.Color, or the platform colour when one is registered.</summary>
        public static object ToNative(System.Drawing.Color color, Type targetType)
        {
            if (targetType == typeof(System.Drawing.Color))
                return color;
            var provider = MvvmCross.Base.MvxSingleton<MvvmCross.IoC.IMvxIoCProvider>.Instance;
            if (provider != null && provider.TryResolve<IMvxNativeColor>(out var native) && native != null)
                return native.ToNative(color);
            return color;
        }
    }

    /// <summary>Converts a value to a colour; the result is the platform colour when one is registered.</summary>
    public abstract class MvxColorValueConverter<T> : IMvxValueConverter
    {
        object? IMvxValueConverter.Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (!MvxConverterValues.TryCast<T>(value, out var typed))
                return MvxBindingConstant.UnsetValue;
            return MvxNativeColors.ToNative(Convert(typed, parameter, culture), targetType);
        }

        object? IMvxValueConverter.ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
            => MvxBindingConstant.UnsetValue;

        protected abstract System.Drawing.Color Convert(T value, object? parameter, CultureInfo culture);
    }
}
