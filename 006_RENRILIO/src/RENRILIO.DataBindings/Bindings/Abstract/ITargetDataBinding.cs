/*
 * Base for target bindings that takes the target and the binding mode. For TwoWay or
 * OneWayToSource, the constructor calls the subscription hook so subclasses can react to target
 * changes.
 */
using System;
using RENRILIO.DataBindings.Bindings.Enums;

namespace RENRILIO.DataBindings.Bindings.Abstract
{
    public abstract class BaseTargetDataBinding<TTarget, TValue> : ITargetDataBinding<TTarget, TValue>
    {
        protected BaseTargetDataBinding(TTarget target, BindingMode mode)
        {
            Target = target;
            Mode = mode;

            if (mode == BindingMode.TwoWay || mode == BindingMode.OneWayToSource)
            {
                // This virtual call runs an override before the derived constructor body, so the
                // override must not rely on fields set there.
                this.SubscribeToTargetValueChanged();
            }
        }

        public BindingMode Mode { get; }
        public TTarget Target { get; }
        public Action<TValue> SetterAction { get; private set; }
        
        void ITargetDataBinding<TTarget, TValue>.SetTargetValue(TValue value)
        {
            // Only OneWayToSource and TwoWay reach the implementation, and any other mode drops
            // the value.
            if (this.Mode == BindingMode.OneWayToSource || this.Mode == BindingMode.TwoWay)
                this.SetTargetValueImpl(value);
        }

        protected abstract void SetTargetValueImpl(TValue value);
        
        public virtual void SetSourceValueSetter(Action<TValue> setterAction)
        {
            this.SetterAction = setterAction;
        }

        public abstract void Dispose();

        protected virtual void SubscribeToTargetValueChanged()
        {
            
        }
    }
}
