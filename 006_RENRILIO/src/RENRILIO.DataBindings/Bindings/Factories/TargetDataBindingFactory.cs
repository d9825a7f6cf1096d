/*
 * Registry of producer delegates for target bindings, keyed by target type, value type and
 * property name. Register stores a producer, and Construct looks it up and invokes it with the
 * target and mode.
 */
using System;
using System.Collections.Concurrent;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;

namespace RENRILIO.DataBindings.Bindings.Factories
{
    public class TargetDataBindingFactory : ITargetDataBindingFactory
    {
        private readonly ConcurrentDictionary<string, Delegate> _registry = new ConcurrentDictionary<string, Delegate>();

        public void Register<TTarget, TValue>(string propertyName, Func<TTarget, BindingMode, ITargetDataBinding<TTarget, TValue>> produceFunc)
        {
            var key = GetKey<TTarget, TValue>(propertyName);

            // TryAdd keeps the first producer for a key, so a later Register with the same key is
            // ignored.
            _registry.TryAdd(key, produceFunc);
        }

        public ITargetDataBinding<TTarget, TValue> Construct<TTarget, TValue>(string propertyName, TTarget target, BindingMode mode)
        {
            var key = GetKey<TTarget, TValue>(propertyName);

            _registry.TryGetValue(key, out var objectProducerAction);

            var castedAction = objectProducerAction as Func<TTarget, BindingMode, ITargetDataBinding<TTarget, TValue>>;

            // Returns null when no producer is registered or the stored delegate has another
            // signature.
            return castedAction?.Invoke(target, mode);
        }

        private string GetKey<TTarget, TValue>(string propertyName)
        {
            // Short type names are used, so for example a Label target, string value and property
            // Text give "Label_String_Text".
            var key = $"{typeof(TTarget).Name}_{typeof(TValue).Name}_{propertyName}";
            return key;
        }
    }
}
