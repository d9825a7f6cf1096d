/*
 * Contract for a disposable binding on a target object, carrying its direction, a way to push
 * values to the target and a setter for the source.
 */
using System;
using RENRILIO.DataBindings.Bindings.Enums;

namespace RENRILIO.DataBindings.Bindings.Abstract;

public interface ITargetDataBinding : IDisposable
{
    BindingMode Mode { get; }
}

public interface ITargetDataBinding<out TTarget, TValue> : ITargetDataBinding
{
    TTarget Target { get; }

    Action<TValue> SetterAction { get; }

    void SetTargetValue(TValue value);

    void SetSourceValueSetter(Action<TValue> setterAction);
}
