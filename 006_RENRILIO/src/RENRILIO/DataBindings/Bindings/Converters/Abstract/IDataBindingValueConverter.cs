/*
 * Converter contracts for bindings in both directions: the full form takes a parameter, the
 * two-type form adds parameterless calls, and the one-type form converts a type to itself.
 */
namespace RENRILIO.DataBindings.Bindings.Converters.Abstract;

public interface IDataBindingValueConverter<TFrom, TTo, TParameter>
{
    TTo Convert(TFrom value, TParameter parameter);
    TFrom ConvertBack(TTo value, TParameter parameter);
}

public interface IDataBindingValueConverter<TFrom, TTo> : IDataBindingValueConverter<TFrom, TTo, object>
{
    TTo Convert(TFrom value);
    TFrom ConvertBack(TTo value);
}

public interface IDataBindingValueConverter<TTo> : IDataBindingValueConverter<TTo, TTo, object>
{
    TTo Convert(TTo value);
    TTo ConvertBack(TTo value);
}
