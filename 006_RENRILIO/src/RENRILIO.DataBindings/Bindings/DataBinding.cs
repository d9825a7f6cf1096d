using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Converters.Abstract;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.IoC.Abstract;
using RENRILIO.Wrappers;

namespace RENRILIO.DataBindings.Bindings
{
    /// <summary>
    /// Binds one INotifyPropertyChanged source to one target. Subscriptions, target bindings and
    /// clear actions all go into one CompositeDisposable and are released together by Dispose.
    /// </summary>
    public class DataBinding<TSource, TTarget> : IDisposable
        where TSource : INotifyPropertyChanged
    {
        private bool _isDisposed;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public DataBinding(TSource source, TTarget target)
        {
            Source = source;
            Target = target;
        }

        public TSource Source { get; }
        public TTarget Target { get; }

        /// <summary>
        /// The action runs when the binding is disposed, not when it is added. If the binding is
        /// already disposed, CompositeDisposable runs it at once.
        /// </summary>
        public void AddClearBindingAction(Action action)
        {
            _disposables.Add(new DisposableAction(action));
        }

        /// <summary>
        /// One-off push: setterAction runs once and nothing subscribes, so later source changes
        /// never reach the target.
        /// </summary>
        public DataBinding<TSource, TTarget> BindSource(Action<TSource, TTarget> setterAction)
        {
            return SafeExecutionWrapper.Wrap(() =>
            {
                setterAction(Source, Target);
                return this;
            }, nameof(BindSource));
        }

        /// <summary>
        /// Each name goes through BindProperty, so setterAction runs once per name right away and
        /// again whenever that property changes.
        /// </summary>
        public DataBinding<TSource, TTarget> BindProperties(string[] propertyNames, Action<TSource, TTarget> setterAction)
        {
            foreach (var propertyName in propertyNames)
            {
                BindProperty(propertyName, setterAction);
            }

            return this;
        }

        public DataBinding<TSource, TTarget> BindProperties<TProperty>(Action<TSource, TTarget> sourceToTargetAction,
            params Expression<Func<TSource, TProperty>>[] propertyNameExpressions)
        {
            return SafeExecutionWrapper.Wrap(() =>
            {
                // This initial push comes before the loop, and BindProperty pushes again for each
                // expression. With N expressions the action runs N + 1 times during setup.
                sourceToTargetAction(Source, Target);

                foreach (var propertyNameExpression in propertyNameExpressions)
                {
                    // The name is the expression text with the lambda parameter prefix removed,
                    // after unwrapping a UnaryExpression such as a boxing Convert. Example: x =>
                    // x.Title gives "Title".
                    var propertyName = (propertyNameExpression.Body is UnaryExpression unaryExpression)
                        ? unaryExpression.Operand.ToString().Replace(propertyNameExpression.Parameters.FirstOrDefault()?.Name + ".", string.Empty)
                        : propertyNameExpression.Body.ToString().Replace(propertyNameExpression.Parameters.FirstOrDefault()?.Name + ".", string.Empty);
                    
                    BindProperty(propertyName, sourceToTargetAction);
                }

                return this;
            }, nameof(BindProperties));
        }

        public DataBinding<TSource, TTarget> BindProperty(string propertyName, Action<TSource, TTarget> setterAction)
        {
            return SafeExecutionWrapper.Wrap(() =>
            {
                // The target gets the current value at once instead of waiting for the first
                // change.
                setterAction(Source, Target);
                // The callback reads Source and Target when the event fires. Adding the
                // subscription to _disposables lets Dispose unsubscribe it.
                Source.SubscribeToPropertyChanged(propertyName, () => SafeExecutionWrapper.Wrap(() => setterAction(Source, Target), nameof(BindProperty)))
                    .DisposeWith(_disposables);
                return this;
            }, nameof(BindProperty));
        }

        public DataBinding<TSource, TTarget> BindProperty<TProperty>(Expression<Func<TSource, TProperty>> propertyNameExpression,
            Action<TSource, TTarget> sourceToTargetAction)
        {
            return SafeExecutionWrapper.Wrap(() =>
            {
                sourceToTargetAction(Source, Target);
                
                // sourceToTargetAction has already run above and runs again inside BindProperty,
                // so setup calls it twice.
                var propertyName = propertyNameExpression.Body.ToString().Replace(propertyNameExpression.Parameters.FirstOrDefault()?.Name + ".", string.Empty);

                return BindProperty(propertyName, sourceToTargetAction);
            }, nameof(BindProperty));
        }

        /// <summary>
        /// Bind source to target and target to source. In this prooblem upon change in
        /// source property or target the other gets updated so that both entities gets update to the same
        /// value.
        /// </summary>
        /// <param name="propertyNameExpression">
        ///     Nameof property of the source this binding should be applied to.
        /// </param>
        /// <param name="sourcePropertyGetterFunc">
        ///     Function that controls getting the value from the Source.
        /// </param>
        /// <param name="sourcePropertySetterAction">
        ///     Action that controls setting the value to the Source.
        /// </param>
        /// <param name="getTargetBindingFunc">
        ///     Function that defines what property of target TTarget should be
        ///     bound to the source. It is of ITargetDataBinding type hinting the Target
        ///     property should mandatory provide its property value,  property changed object
        ///     and a way to update the value.  ITargetDataBindingFactory and ITargetDataBindingUnity
        ///     can be use to facilitate creation of these bindings.
        /// </param>
        /// <typeparam name="TProperty">Type of property of the TSource being binded.</typeparam>
        /// <typeparam name="TValue">Type of property of the TTarget being binded.</typeparam>
        /// <returns>Return self object so that definition can be chanined.</returns>
        public DataBinding<TSource, TTarget> BindProperty<TProperty, TValue>(Expression<Func<TSource, TProperty>> propertyNameExpression,
            Func<TSource, TValue> sourcePropertyGetterFunc, Action<TSource, TValue> sourcePropertySetterAction, Func<ITargetDataBinding<TTarget, TValue>> getTargetBindingFunc)
        {
            return SafeExecutionWrapper.Wrap(() =>
            {
                var targetBinding = getTargetBindingFunc();

                // A null factory result is turned into NotFoundException before anything is
                // subscribed.
                if (targetBinding == null)
                {
                    throw new NotFoundException(
                        $"Failed to find {nameof(ITargetDataBinding<TTarget, TValue>)} for target {typeof(TTarget).Namespace}, {typeof(TSource).Name}");
                }

                // Registered for disposal first, so the target binding is released with this
                // binding even if a later step throws.
                targetBinding.DisposeWith(_disposables);

                var sourceValue = sourcePropertyGetterFunc(Source);

                // The target is first set to the current source value. Only after that does it get
                // the setter that writes back to the source.
                targetBinding.SetTargetValue(sourceValue);
                targetBinding.SetSourceValueSetter(value => sourcePropertySetterAction(Source, value));

                var propertyName = propertyNameExpression.Body.ToString().Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);
                
                // Source to target: every change of the named property re-reads the getter and
                // pushes the value. The lambda's own arguments are unused.
                return BindProperty(propertyName, (_, _) => SafeExecutionWrapper.Wrap(() => targetBinding.SetTargetValue(sourcePropertyGetterFunc(Source)),
                    nameof(BindProperty)));
            }, nameof(BindProperty));
        }

        /// <summary>
        /// One-way only: Convert is used and ConvertBack never is. BindProperty runs the lambda
        /// once straight away, so the target gets the converted current value at setup.
        /// </summary>
        public DataBinding<TSource, TTarget> BindPropertyWithConverter<TProperty, TSourceValue, TValue>(
            Expression<Func<TSource, TProperty>> propertyNameExpression, Func<TSource, TSourceValue> sourcePropertyGetterFunc,
            Action<TTarget, TValue> targetValueSetterAction, IDataBindingValueConverter<TSourceValue, TValue> bindingConverter)
        {
            return SafeExecutionWrapper.Wrap(() =>
            {
                var propertyName = propertyNameExpression.Body.ToString().Replace(propertyNameExpression.Parameters.FirstOrDefault()?.Name + ".", string.Empty);

                return BindProperty(propertyName, (_, _) => SafeExecutionWrapper.Wrap(() =>
                {
                    var sourceValue = sourcePropertyGetterFunc(Source);
                    var targetValue = bindingConverter.Convert(sourceValue);
                    targetValueSetterAction(Target, targetValue);
                }, nameof(BindPropertyWithConverter)));
            }, nameof(BindPropertyWithConverter));
        }

        /// <summary>
        /// Bind source to target to bind distinct data type and manipulates
        /// the source value for the target to produce target property of the expected
        /// type e.q. date to formatted date time string.
        /// </summary>
        /// <param name="propertyNameExpression">
        ///     Nameof property of the source this binding should be applied to.
        /// </param>
        /// <param name="sourcePropertyGetterFunc">
        ///     Function that controls getting the value from the Source.
        /// </param>
        /// <param name="targetValueSetterAction">
        ///     Action that defines what property of target TTarget should be
        ///     bound to the source. IDataBindingValueConverter is used for
        ///     conversion of source value to target value. It gets injected through IoC.
        /// </param>
        /// <typeparam name="TProperty">Type of property of the TSource being binded.</typeparam>
        /// <typeparam name="TSourceValue">Type of value taken from the TSource that drives the target.</typeparam>
        /// <typeparam name="TValue">Type of property of the TTarget being modified.</typeparam>
        /// <returns>Return self object so that definition can be chanined.</returns>
        public DataBinding<TSource, TTarget> BindPropertyWithConverter<TProperty, TSourceValue, TValue, TConverter>(
            Expression<Func<TSource, TProperty>> propertyNameExpression, Func<TSource, TSourceValue> sourcePropertyGetterFunc,
            Action<TTarget, TValue> targetValueSetterAction)
            where TConverter : class, IDataBindingValueConverter<TSourceValue, TValue>
        {
            return SafeExecutionWrapper.Wrap(() =>
            {
                var propertyName = propertyNameExpression.Body.ToString().Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

                // Resolved once per binding from the shared container and captured by the change
                // callback.
                var bindingConverter = BaseCompositionRoot.Container.IocConstruct<TConverter>();

                // Fails before any subscription is made, so nothing is left half-bound.
                if (bindingConverter is null)
                    throw new ArgumentException($"Failed to resolve bindingConverter {typeof(TConverter).Name}");

                return BindProperty(propertyName, (_, _) => SafeExecutionWrapper.Wrap(() =>
                {
                    var sourceValue = sourcePropertyGetterFunc(Source);
                    var targetValue = bindingConverter.Convert(sourceValue);
                    targetValueSetterAction(Target, targetValue);
                }, nameof(BindPropertyWithConverter)));
            }, nameof(BindPropertyWithConverter));
        }

        /// <summary>
        /// Bind source to target to bind distinct type of properties and tranform the source
        /// property's value to desired target property boolean value using ternary operator.
        /// E.q. Visibility of Control where bool = true Visible = boolean is displayed, if not Collapsed is used.
        /// </summary>
        /// <param name="propertyNameExpression">
        ///     Nameof property of the source this binding should be applied to.
        /// </param>
        /// <param name="sourcePropertyGetterFunc">
        ///     Function that controls getting the value from the Source.
        /// </param>
        /// <param name="targetValueSetterAction">
        ///     Action that defines what property of target TTarget should be
        ///     bound to the source.
        /// </param>
        /// <param name="parameters">
        ///     Tuple 2 like structure that contains first true value and second false values
        ///     used by ternary operator to determine which value should be set to target.
        /// </param>
        /// <typeparam name="TProperty">Type of property of the TSource being binded.</typeparam>
        /// <typeparam name="TValue">Type of property of the TTarget being binded.</typeparam>
        /// <returns>Return self object so that definition can be chanined.</returns>
        public DataBinding<TSource, TTarget> BindBoolToValueProperty<TProperty, TValue>(Expression<Func<TSource, TProperty>> propertyNameExpression,
            Func<TSource, bool> sourcePropertyGetterFunc,
            Action<TTarget, TValue> targetValueSetterAction, (TValue, TValue) parameters)
        {
            return SafeExecutionWrapper.Wrap(() =>
            {
                var propertyName = propertyNameExpression.Body.ToString().Replace($"{propertyNameExpression.Parameters.FirstOrDefault()?.Name}.", string.Empty);

                return BindProperty(propertyName, (_, _) => SafeExecutionWrapper.Wrap(() =>
                {
                    var sourceValue = sourcePropertyGetterFunc(Source);
                    // true selects Item1 and false selects Item2.
                    var targetValue = sourceValue ? parameters.Item1 : parameters.Item2;
                    targetValueSetterAction(Target, targetValue);
                }, nameof(BindBoolToValueProperty)));
            }, nameof(BindBoolToValueProperty));
        }

        /// <summary>
        /// Idempotent: a second call returns early. The first call runs clear actions and drops all
        /// subscriptions and target bindings.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;

            _isDisposed = true;

            _disposables.Dispose();
        }

        /// <summary>
        /// Wraps an Action as IDisposable. The action runs on every Dispose call, so a single run
        /// depends on CompositeDisposable disposing it only once.
        /// </summary>
        private class DisposableAction : IDisposable
        {
            private readonly Action _disposeAction;

            public DisposableAction(Action disposeAction)
            {
                _disposeAction = disposeAction;
            }

            public void Dispose()
            {
                _disposeAction();
            }
        }
    }
}
