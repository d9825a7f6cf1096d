using System.ComponentModel;
using RENRILIO.DataBindings.Bindings;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.DataBindings.Bindings.Factories;
using RENRILIO.IoC.Abstract;

namespace RENRILIO.Extensions;

public static class TargetDataBindingExtensions
{
    /// <summary>
    /// Constructs the target binding registered in <see cref="ITargetDataBindingFactory"/> for the
    /// <paramref name="propertyName"/> of the binding's target.
    /// </summary>
    public static ITargetDataBinding<TTarget, TValue> GetTargetBindingFor<TSource, TTarget, TValue>(
        this DataBinding<TSource, TTarget> dataBinding, string propertyName, BindingMode mode)
        where TSource : INotifyPropertyChanged
        => BaseCompositionRoot.Container
            .Resolve<ITargetDataBindingFactory>()
            .Construct<TTarget, TValue>(propertyName, dataBinding.Target, mode);
}
