// Stand-in for MvvmCross (MvvmCross.Binding, MvvmCross.Binding.Bindings.Target): binding modes and target bindings -
// the view side of a binding: set a value on the view, report view changes (two-way). Generic fallbacks: a public
// property set by reflection (two-way when the view has a "<Name>Changed" event, or raises PropertyChanged for it) and
// an event that runs an ICommand.
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource,
    }

    /// <summary>Fits a value to the type a target or source expects (null, enums, strings, IConvertible, implicit operators).</summary>
    public static class MvxBindingValueCoercion
    {
        public static bool TryCoerce(object? value, Type targetType, out object? result)
        {
            if (targetType == typeof(object) || (value != null && targetType.IsInstanceOfType(value)))
            {
                result = value;
                return true;
            }

            var underlying = Nullable.GetUnderlyingType(targetType);
            if (value == null)
            {
                result = targetType.IsValueType && underlying == null ? Activator.CreateInstance(targetType) : null;
                return true;
            }

            var type = underlying ?? targetType;
            if (type.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }

            try
            {
                if (type == typeof(string))
                {
                    result = Convert.ToString(value, CultureInfo.CurrentCulture);
                    return true;
                }
                if (type.IsEnum)
                {
                    result = value is string text ? Enum.Parse(type, text, true) : Enum.ToObject(type, value);
                    return true;
                }
                var implicitOperator = FindOperator(type, value.GetType());
                if (implicitOperator != null)
                {
                    result = implicitOperator.Invoke(null, new[] { value });
                    return true;
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    result = Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
                    return true;
                }
            }
            catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException or ArgumentException)
            {
            }

            result = null;
            return false;
        }

        private static MethodInfo? FindOperator(Type to, Type from)
        {
            bool Matches(MethodInfo m) => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == to
                                          && m.GetParameters() is { Length: 1 } p && p[0].ParameterType.IsAssignableFrom(from);
            return to.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(Matches)
                   ?? from.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(Matches);
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object? value)
        {
            Value = value;
        }

        public object? Value { get; }
    }

    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetValueType { get; }

        MvxBindingMode DefaultMode { get; }

        void SetValue(object? value);

        void SubscribeToEvents();

        event EventHandler<MvxTargetChangedEventArgs>? ValueChanged;
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        private object? target;

        protected MvxTargetBinding(object? target)
        {
            this.target = target;
        }

        protected object? Target => target;

        public abstract Type TargetValueType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public event EventHandler<MvxTargetChangedEventArgs>? ValueChanged;

        public abstract void SetValue(object? value);

        public virtual void SubscribeToEvents()
        {
        }

        protected virtual void FireValueChanged(object? newValue) => ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
                target = null;
        }
    }

    /// <summary>Target binding that ignores the view's change events while it is setting the view itself.</summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        private bool isUpdatingTarget;

        protected MvxConvertingTargetBinding(object? target)
            : base(target)
        {
        }

        public override void SetValue(object? value)
        {
            var target = Target;
            if (target == null)
                return;
            if (!MvxBindingValueCoercion.TryCoerce(value, TargetValueType, out var safeValue))
                return;

            isUpdatingTarget = true;
            try
            {
                SetValueImpl(target, safeValue);
            }
            finally
            {
                isUpdatingTarget = false;
            }
        }

        protected abstract void SetValueImpl(object target, object? value);

        protected override void FireValueChanged(object? newValue)
        {
            if (isUpdatingTarget)
                return;
            base.FireValueChanged(newValue);
        }
    }

    public abstract class MvxConvertingTargetBinding<TTarget, TValue> : MvxConvertingTargetBinding where TTarget : class
    {
        protected MvxConvertingTargetBinding(TTarget target)
            : base(target)
        {
        }

        protected new TTarget? Target => base.Target as TTarget;

        public override Type TargetValueType => typeof(TValue);

        protected sealed override void SetValueImpl(object target, object? value) => SetValueImpl((TTarget)target, (TValue)value!);

        protected abstract void SetValueImpl(TTarget target, TValue value);

        protected void FireValueChanged(TValue value) => base.FireValueChanged(value);
    }

    /// <summary>Sets a public property of the target by reflection; two-way when the target raises "&lt;Name&gt;Changed",
    /// or else INotifyPropertyChanged.PropertyChanged for that property.</summary>
    public class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        private readonly PropertyInfo targetPropertyInfo;
        private readonly EventInfo? changeEvent;
        private Delegate? changeHandler;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target)
        {
            this.targetPropertyInfo = targetPropertyInfo;
            changeEvent = target.GetType().GetEvent(targetPropertyInfo.Name + "Changed")
                          ?? target.GetType().GetEvent(targetPropertyInfo.Name + "Change");
        }

        public PropertyInfo TargetPropertyInfo => targetPropertyInfo;

        public override Type TargetValueType => targetPropertyInfo.PropertyType;

        /// <summary>
        /// In this stub, the plain property-info binding becomes two-way by itself when the target
        /// has a "&lt;Name&gt;Changed" or "&lt;Name&gt;Change" event, or implements
        /// INotifyPropertyChanged. In MvvmCross, MvxPropertyInfoTargetBinding defaults to one-way,
        /// and subclasses handle change events.
        /// </summary>
        public override MvxBindingMode DefaultMode =>
            (changeEvent != null || Target is INotifyPropertyChanged) && targetPropertyInfo.CanRead ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        public override void SubscribeToEvents()
        {
            var target = Target;
            if (target == null || changeHandler != null)
                return;
            if (changeEvent != null)
            {
                changeHandler = MvxEventHandlers.Create(changeEvent.EventHandlerType!, this, nameof(OnTargetChanged));
                changeEvent.AddEventHandler(target, changeHandler);
            }
            else if (target is INotifyPropertyChanged notifying)
            {
                PropertyChangedEventHandler handler = OnTargetPropertyChanged;
                notifying.PropertyChanged += handler;
                changeHandler = handler;
            }
        }

        private void OnTargetPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == targetPropertyInfo.Name)
                OnTargetChanged();
        }

        protected override void SetValueImpl(object target, object? value)
        {
            if (!targetPropertyInfo.CanWrite)
                return;
            targetPropertyInfo.SetValue(target, value);
        }

        public void OnTargetChanged()
        {
            var target = Target;
            if (target != null && targetPropertyInfo.CanRead)
                FireValueChanged(targetPropertyInfo.GetValue(target));
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && changeHandler != null && Target != null)
            {
                if (changeEvent != null)
                    changeEvent.RemoveEventHandler(Target, changeHandler);
                else
                    ((INotifyPropertyChanged)Target).PropertyChanged -= (PropertyChangedEventHandler)changeHandler;
            }
            changeHandler = null;
            base.Dispose(isDisposing);
        }
    }

    /// <summary>Runs the bound ICommand when the target raises the named event (e.g. "Click").</summary>
    public class MvxEventNameTargetBinding : MvxTargetBinding
    {
        private readonly EventInfo eventInfo;
        private Delegate? handler;
        private ICommand? command;

        public MvxEventNameTargetBinding(object target, string targetEventName)
            : base(target)
        {
            eventInfo = target.GetType().GetEvent(targetEventName)
                        ?? throw new ArgumentException($"Event {targetEventName} not found on {target.GetType().Name}", nameof(targetEventName));
            handler = MvxEventHandlers.Create(eventInfo.EventHandlerType!, this, nameof(OnEvent));
            eventInfo.AddEventHandler(target, handler);
        }

        public override Type TargetValueType => typeof(ICommand);

        public override void SetValue(object? value) => command = value as ICommand;

        public void OnEvent()
        {
            var current = command;
            // The command always gets null as its parameter in this stub. MvvmCross by default
            // passes the event's arguments as the command parameter.
            if (current != null && current.CanExecute(null))
                current.Execute(null);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && handler != null && Target != null)
                eventInfo.RemoveEventHandler(Target, handler);
            handler = null;
            base.Dispose(isDisposing);
        }
    }

    internal static class MvxEventHandlers
    {
        /// <summary>A delegate of any event handler type that calls the parameterless public method of <paramref name="receiver"/>.</summary>
        public static Delegate Create(Type handlerType, object receiver, string methodName)
        {
            var invoke = handlerType.GetMethod("Invoke")!;
            var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var call = Expression.Call(Expression.Constant(receiver), receiver.GetType().GetMethod(methodName, Type.EmptyTypes)!);
            return Expression.Lambda(handlerType, call, parameters).Compile();
        }
    }
}
