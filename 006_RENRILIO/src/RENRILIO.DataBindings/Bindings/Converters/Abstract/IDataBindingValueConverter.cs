/*
 * Abstract converter bases. One takes a typed parameter in both directions. The other is
 * parameterless and meets the parameter-taking members by ignoring the object argument and
 * forwarding to its one-argument methods.
 */
using System;

namespace RENRILIO.DataBindings.Bindings.Converters.Abstract
{
    public abstract class BaseDataBindingValueConverter<TFrom, TTo, TParameter> : IDataBindingValueConverter<TFrom, TTo, TParameter>
    {
        public abstract TTo Convert(TFrom value, TParameter parameter);

        public abstract TFrom ConvertBack(TTo value, TParameter parameter);
    }
    
    public abstract class BaseDataBindingValueConverter<TFrom, TTo> : IDataBindingValueConverter<TFrom, TTo>
    {
        public abstract TTo Convert(TFrom value);
        public abstract TFrom ConvertBack(TTo value);
        
        public TTo Convert(TFrom value, object parameter) => this.Convert(value);
        public TFrom ConvertBack(TTo value, object parameter) => this.ConvertBack(value);
    }
}
