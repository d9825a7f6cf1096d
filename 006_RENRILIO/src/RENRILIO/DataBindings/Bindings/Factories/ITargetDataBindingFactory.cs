/*
 * Contract for registering, per property name, a function that builds a binding for a target and
 * mode, and for constructing bindings from those registrations.
 */
using System;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;

namespace RENRILIO.DataBindings.Bindings.Factories;

public interface ITargetDataBindingFactory
{
    void Register<TTarget, TValue>(string propertyName, Func<TTarget, BindingMode, ITargetDataBinding<TTarget, TValue>> produceFunc);
    ITargetDataBinding<TTarget, TValue> Construct<TTarget, TValue>(string propertyName, TTarget target, BindingMode mode);
}
