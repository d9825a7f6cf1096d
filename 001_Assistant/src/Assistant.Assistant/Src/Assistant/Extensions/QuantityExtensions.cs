/*
 * Formats and rounds decimal prices and quantities for display. It converts quantities between
 * base units, packs and pieces using a unit's PackFactor and PackQuantity. IsInteger drives the
 * choice between whole and three-decimal output.
 */
using System.Globalization;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Enums;
using Assistant.Resources;
using RENRILIO.Extensions;

namespace Assistant.Extensions;

public static class QuantityExtensions
{
    public static string ToPriceFormattedString(this decimal price)
    {
        // The clone keeps the invariant '.' decimal point while grouping thousands with a space.
        // For example 1234567.5 becomes "1 234 567.50" and 1500 becomes "1 500".
        var numberFormatInfo = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        numberFormatInfo.NumberGroupSeparator = " ";

        var format = IsInteger(price) ? "#,0" : "#,0.00";

        return price.ToString(format, numberFormatInfo);
    }

    public static string ToPriceFormattedString(this double price) =>
        ToPriceFormattedString((decimal)price);

    public static string ToFormattedCurrencyPerQuantityType(this GoodType goodType, UnitEntity unitEntity)
    {
        var measureUnitName = unitEntity?.Name;

        if (measureUnitName.IsEmpty())
        {
            measureUnitName = "_";
        }
        
        // Services not counted in pieces show only the currency text. Everything else shows
        // currency/unit, with "_" when the unit has no name.
        return goodType.IsService() && unitEntity?.GoodFlag != GoodFlag.Pieces
            ? $"{Strings.CurrencyUahText}"
            : $"{Strings.CurrencyUahText}/{measureUnitName}";
    }

    public static string ToFormattedString(this decimal quantity)
    {
        // Interpolation uses the current culture. For example 2.5 gives "2.500" with three
        // decimals and 4.0 gives "4".
        return !quantity.IsInteger() ? $"{quantity:F3}" : $"{quantity:F0}";
    }

    public static string ToFormattedString(this decimal quantity, bool isInteger)
    {
        // The caller's flag overrides the value, so with isInteger true, 2.6 rounds to "3" rather
        // than being truncated.
        return !isInteger ? $"{quantity:F3}" : $"{quantity:F0}";
    }

    public static string ToSquareMetersStringPresentation(this decimal quantity, UnitEntity unitEntity)
    {
        var packFactor = unitEntity.PackFactor;
        return (packFactor * quantity).ToFormattedString();
    }

    public static string ToPacksStringPresentation(this decimal quantity, UnitEntity unitEntity)
    {
        var packFactor = unitEntity.PackFactor;
        // A zero PackFactor throws DivideByZeroException, and a null unitEntity throws
        // NullReferenceException.
        return (quantity / packFactor).ToFormattedString();
    }

    public static string ToUnitsStringPresentation(this decimal quantity, UnitEntity unitEntity)
    {
        var packFactor = unitEntity.PackFactor;
        var packQuantity = unitEntity.PackQuantity;
        // For quantity 10, PackFactor 2 and PackQuantity 5, the result is 10 / 2 * 5 = 25, shown
        // as "25".
        return (quantity / packFactor * packQuantity).ToFormattedString();
    }

    public static decimal Round(this decimal quantity, int? numberOfFractionalDigits = null)
    {
        // Banker's rounding to three digits by default: 1.2345 becomes 1.234 and 1.2355 becomes
        // 1.236.
        return Math.Round(quantity, numberOfFractionalDigits ?? 3, MidpointRounding.ToEven);
    }

    public static bool IsInteger(this decimal quantity)
    {
        const int value = 1;
        // For example 3.0 gives true and -2.5 gives false.
        return quantity % value == 0;
    }

    public static decimal TruncateIfInteger(this decimal quantity, bool isInteger)
    {
        return !isInteger
            ? quantity
            : Math.Truncate(quantity);
    }

    public static decimal AsDisplayValueWithTruncateIfInteger(this decimal quantity, bool isInteger)
    {
        return !isInteger
            ? quantity.Round()
            : Math.Truncate(quantity);
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public static decimal TruncateToFractionWithoutRounding(this decimal quantity, int? numberOfFractionalDigits = null)
    {
        const double value = 10.0d;
        var dividingFactor = (decimal)Math.Pow(value, numberOfFractionalDigits ?? 8);

        // With the default of 8 digits, 1.23456789123 becomes 1.23456789, and with 2 digits, 1.239
        // becomes 1.23. A quantity large enough that the multiplication exceeds the decimal range
        // throws OverflowException.
        return Math.Truncate(dividingFactor * quantity) / dividingFactor;
    }
}
