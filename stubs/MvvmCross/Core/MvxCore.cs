// Stand-in for MvvmCross (MvvmCross.Core): the string-to-type parser used to read bundles (and the settings placeholder).
using System.Globalization;

namespace MvvmCross.Core
{
    /// <summary>Placeholder the linker hint file constructs; holds no settings.</summary>
    public class MvxSettings
    {
    }

    /// <summary>Turns bundle strings back into values of simple types (primitives, enums, Guid, dates, nullables).</summary>
    public class MvxStringToTypeParser
    {
        public static MvxStringToTypeParser Default { get; } = new();

        public virtual bool TypeSupported(Type targetType)
        {
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(Guid)
                   || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan);
        }

        public virtual object? ReadValue(string? rawValue, Type targetType, string fieldOrParameterName)
        {
            var underlying = Nullable.GetUnderlyingType(targetType);
            if (rawValue == null || (underlying != null && rawValue.Length == 0))
                return underlying != null || !targetType.IsValueType ? null : Activator.CreateInstance(targetType);

            var type = underlying ?? targetType;
            if (type == typeof(string))
                return rawValue;
            if (type.IsEnum)
                return Enum.Parse(type, rawValue, true);
            if (type == typeof(Guid))
                return Guid.Parse(rawValue);
            if (type == typeof(DateTimeOffset))
                return DateTimeOffset.Parse(rawValue, CultureInfo.InvariantCulture);
            if (type == typeof(DateTime))
                return DateTime.Parse(rawValue, CultureInfo.InvariantCulture);
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(rawValue, CultureInfo.InvariantCulture);
            if (type == typeof(bool))
                return bool.Parse(rawValue);
            try
            {
                return Convert.ChangeType(rawValue, type, CultureInfo.InvariantCulture);
            }
            catch (FormatException exception)
            {
                throw new MvvmCross.Exceptions.MvxException(exception, "Failed to read '{0}' as {1} for {2}", rawValue, type.Name, fieldOrParameterName);
            }
        }
    }
}
