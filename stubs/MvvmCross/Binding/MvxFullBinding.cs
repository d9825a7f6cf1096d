// Stand-in for MvvmCross (MvvmCross.Binding, MvvmCross.Binding.Bindings, MvvmCross.Binding.Bindings.Source,
// MvvmCross.Binding.Combiners): the binding engine. A source path ("A.B.C") is followed through INotifyPropertyChanged
// at every step; its value (combined, converted) is set on the target binding; two-way targets write back.
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Source;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Combiners;
using MvvmCross.Converters;
using MvvmCross.IoC;

namespace MvvmCross.Binding
{
    /// <summary>Registers the binding services in IoC unless the platform already did.</summary>
    public class MvxBindingBuilder
    {
        /// <summary>
        /// This stub registers only the target-binding factory registry and the binding name
        /// registry, and only when they are missing. MvvmCross's builder also registers many other
        /// binding services, such as its parsers, source-step factory, and converter and combiner
        /// registries.
        /// </summary>
        public virtual void DoRegistration(IMvxIoCProvider iocProvider)
        {
            if (!iocProvider.CanResolve<IMvxTargetBindingFactoryRegistry>())
            {
                var registry = new MvxTargetBindingFactoryRegistry();
                iocProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);
                iocProvider.RegisterSingleton<IMvxTargetBindingFactory>(registry);
            }
            if (!iocProvider.CanResolve<IMvxBindingNameRegistry>())
            {
                var names = new MvxBindingNameRegistry();
                iocProvider.RegisterSingleton<IMvxBindingNameRegistry>(names);
                iocProvider.RegisterSingleton<IMvxBindingNameLookup>(names);
            }
        }

        internal static IMvxIoCProvider EnsureRegistered()
        {
            var provider = Mvx.IoCProvider;
            if (!provider.CanResolve<IMvxTargetBindingFactoryRegistry>() || !provider.CanResolve<IMvxBindingNameRegistry>())
                new MvxBindingBuilder().DoRegistration(provider);
            return provider;
        }
    }

    internal static class MvxBindingExpressions
    {
        /// <summary>"A.B.C" for vm => vm.A.B.C; "" for vm => vm (casts are skipped).</summary>
        public static string GetSourcePath(LambdaExpression expression)
        {
            var parts = new List<string>();
            var current = expression.Body;
            while (true)
            {
                switch (current)
                {
                    case UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked or ExpressionType.TypeAs } unary:
                        current = unary.Operand;
                        continue;
                    case MemberExpression member when member.Expression != null:
                        parts.Insert(0, member.Member.Name);
                        current = member.Expression;
                        continue;
                    case ParameterExpression:
                        return string.Join(".", parts);
                    default:
                        throw new ArgumentException($"Binding source must be a property path: {expression}", nameof(expression));
                }
            }
        }

        /// <summary>The target name: a property path (v => v.Text) or the string a method call returns (v => v.BindClick()).</summary>
        public static string GetTargetName(LambdaExpression expression, object? target)
        {
            var body = expression.Body;
            while (body is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.TypeAs } unary)
                body = unary.Operand;
            if (body is MethodCallExpression && body.Type == typeof(string))
            {
                var parameter = expression.Parameters[0];
                var call = Expression.Lambda(body, parameter).Compile();
                return (string)call.DynamicInvoke(target)!;
            }
            return GetSourcePath(Expression.Lambda(body, expression.Parameters));
        }
    }
}

namespace MvvmCross.Binding.Bindings
{
    /// <summary>A binding whose source is the data context it is given.</summary>
    public interface IMvxUpdateableBinding : IDisposable
    {
        object? DataContext { get; set; }
    }

    public class MvxBindingRequest
    {
        public object Target { get; set; } = null!;
        public string TargetName { get; set; } = string.Empty;
        public IList<string> SourcePaths { get; set; } = new List<string> { string.Empty };
        public IMvxValueCombiner? Combiner { get; set; }
        public IMvxValueConverter? Converter { get; set; }
        public object? ConverterParameter { get; set; }
        public MvxBindingMode Mode { get; set; }
    }

    /// <summary>Binds a target (view property/event) to one or more source paths of the data context.</summary>
    public class MvxFullBinding : IMvxUpdateableBinding
    {
        private readonly MvxBindingRequest request;
        private readonly List<MvxSourcePathObserver> observers = new();
        private IMvxTargetBinding? targetBinding;
        private object? dataContext;
        private bool updatingSource;
        private bool oneTimeDone;

        public MvxFullBinding(MvxBindingRequest request)
        {
            this.request = request;
            var provider = MvxBindingBuilder.EnsureRegistered();
            var registry = provider.Resolve<IMvxTargetBindingFactoryRegistry>();
            if (!registry.TryCreateBinding(request.Target, request.TargetName, out targetBinding) || targetBinding == null)
            {
                MvxTrace.Warning("No binding target '{0}' on {1}", request.TargetName, request.Target.GetType().FullName);
                return;
            }

            Mode = request.Mode != MvxBindingMode.Default ? request.Mode
                : targetBinding.DefaultMode != MvxBindingMode.Default ? targetBinding.DefaultMode : MvxBindingMode.OneWay;

            if (NeedsTargetToSource)
            {
                targetBinding.SubscribeToEvents();
                targetBinding.ValueChanged += OnTargetValueChanged;
            }
        }

        public MvxBindingMode Mode { get; } = MvxBindingMode.OneWay;

        public IMvxTargetBinding? TargetBinding => targetBinding;

        private bool NeedsSourceToTarget => Mode is MvxBindingMode.OneWay or MvxBindingMode.TwoWay or MvxBindingMode.OneTime;

        private bool NeedsTargetToSource => Mode is MvxBindingMode.TwoWay or MvxBindingMode.OneWayToSource;

        public object? DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                ClearObservers();
                oneTimeDone = false;
                if (targetBinding == null)
                    return;

                foreach (var path in request.SourcePaths)
                {
                    var observer = new MvxSourcePathObserver(value, path);
                    if (Mode != MvxBindingMode.OneTime)
                        observer.Changed += OnSourceChanged;
                    observers.Add(observer);
                }

                if (NeedsSourceToTarget)
                    UpdateTargetFromSource();
            }
        }

        public void Dispose()
        {
            ClearObservers();
            if (targetBinding != null)
            {
                targetBinding.ValueChanged -= OnTargetValueChanged;
                targetBinding.Dispose();
                targetBinding = null;
            }
            GC.SuppressFinalize(this);
        }

        private void ClearObservers()
        {
            foreach (var observer in observers)
            {
                observer.Changed -= OnSourceChanged;
                observer.Dispose();
            }
            observers.Clear();
        }

        private void OnSourceChanged(object? sender, EventArgs e)
        {
            if (!updatingSource && NeedsSourceToTarget)
                UpdateTargetFromSource();
        }

        private void UpdateTargetFromSource()
        {
            var target = targetBinding;
            if (target == null || observers.Count == 0)
                return;
            if (Mode == MvxBindingMode.OneTime)
            {
                if (oneTimeDone)
                    return;
                oneTimeDone = true;
            }

            var values = observers.Select(o => o.TryGetValue(out var v) ? v : null).ToList();
            object? value;
            var available = true;
            if (request.Combiner != null)
            {
                if (!request.Combiner.TryGetValue(values, out value))
                    return;
            }
            else if (!observers[0].TryGetValue(out value))
            {
                // The path is broken (no data context or a null step): the target gets null.
                if (dataContext == null)
                    return;
                value = null;
                available = false;
            }

            if (request.Converter != null && available)
            {
                try
                {
                    value = request.Converter.Convert(value, target.TargetValueType, request.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                catch (Exception exception)
                {
                    MvxTrace.Error("Converter {0} failed: {1}", request.Converter.GetType().Name, exception);
                    return;
                }
            }
            if (ReferenceEquals(value, MvxBindingConstant.UnsetValue))
                return;

            MvxMainThread.Run(() =>
            {
                try
                {
                    targetBinding?.SetValue(value);
                }
                catch (Exception exception)
                {
                    MvxTrace.Error("Binding {0} -> {1}.{2} failed: {3}", string.Join(",", request.SourcePaths), request.Target.GetType().Name, request.TargetName, exception);
                }
            });
        }

        private void OnTargetValueChanged(object? sender, MvxTargetChangedEventArgs e)
        {
            // With a combiner, this stub never writes a value back to the source. In MvvmCross,
            // combiners work on the source steps themselves and have a SetValue method that they
            // can use for write-back.
            if (request.Combiner != null || observers.Count == 0)
                return;

            var value = e.Value;
            if (request.Converter != null)
            {
                var sourceType = observers[0].ValueType ?? typeof(object);
                value = request.Converter.ConvertBack(value, sourceType, request.ConverterParameter, CultureInfo.CurrentUICulture);
                if (ReferenceEquals(value, MvxBindingConstant.UnsetValue))
                    return;
            }

            updatingSource = true;
            try
            {
                observers[0].TrySetValue(value);
            }
            finally
            {
                updatingSource = false;
            }
        }
    }
}

namespace MvvmCross.Binding.Bindings.Source
{
    /// <summary>Follows a property path from a root object, re-subscribing whenever a step of the path changes.</summary>
    public sealed class MvxSourcePathObserver : IDisposable
    {
        private readonly string[] steps;
        private readonly object?[] owners;
        private readonly PropertyChangedEventHandler[] handlers;
        private bool disposed;

        public MvxSourcePathObserver(object? root, string path)
        {
            steps = string.IsNullOrEmpty(path) ? Array.Empty<string>() : path.Split('.');
            owners = new object?[steps.Length];
            handlers = new PropertyChangedEventHandler[steps.Length];
            Root = root;
            Attach(0, root);
        }

        public event EventHandler? Changed;

        public object? Root { get; }

        /// <summary>The declared type of the last step, when the path is complete.</summary>
        public Type? ValueType
        {
            get
            {
                if (steps.Length == 0)
                    return Root?.GetType();
                var owner = owners[steps.Length - 1];
                return owner == null ? null : FindProperty(owner.GetType(), steps[^1])?.PropertyType;
            }
        }

        public bool TryGetValue(out object? value)
        {
            value = Root;
            for (var i = 0; i < steps.Length; i++)
            {
                if (value == null)
                    return false;
                var property = FindProperty(value.GetType(), steps[i]);
                if (property == null)
                    return false;
                value = property.GetValue(value);
            }
            return true;
        }

        public bool TrySetValue(object? value)
        {
            if (steps.Length == 0)
                return false;
            var owner = owners[steps.Length - 1];
            if (owner == null)
                return false;
            var property = FindProperty(owner.GetType(), steps[^1]);
            if (property == null || !property.CanWrite || !MvvmCross.Binding.MvxBindingValueCoercion.TryCoerce(value, property.PropertyType, out var coerced))
                return false;
            property.SetValue(owner, coerced);
            return true;
        }

        public void Dispose()
        {
            disposed = true;
            Detach(0);
        }

        private void Attach(int index, object? owner)
        {
            for (var i = index; i < steps.Length; i++)
            {
                owners[i] = owner;
                if (owner == null)
                    continue;
                if (owner is INotifyPropertyChanged notifying)
                {
                    var step = i;
                    handlers[i] = (_, e) => OnStepChanged(step, e.PropertyName);
                    notifying.PropertyChanged += handlers[i];
                }
                var property = FindProperty(owner.GetType(), steps[i]);
                owner = property?.GetValue(owner);
            }
        }

        private void Detach(int index)
        {
            for (var i = index; i < steps.Length; i++)
            {
                if (owners[i] is INotifyPropertyChanged notifying && handlers[i] != null)
                    notifying.PropertyChanged -= handlers[i];
                handlers[i] = null!;
                owners[i] = null;
            }
        }

        private void OnStepChanged(int step, string? propertyName)
        {
            if (disposed || (!string.IsNullOrEmpty(propertyName) && propertyName != steps[step]))
                return;

            var owner = owners[step];
            if (step + 1 < steps.Length)
            {
                Detach(step + 1);
                var property = owner == null ? null : FindProperty(owner.GetType(), steps[step]);
                Attach(step + 1, owner == null ? null : property?.GetValue(owner));
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal static PropertyInfo? FindProperty(Type type, string name)
        {
            var property = MvvmCross.Binding.Bindings.Target.Construction.MvxTargetBindingFactoryRegistry.FindProperty(type, name);
            if (property != null)
                return property;
            // Explicitly implemented interface properties.
            return type.GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null);
        }
    }
}

namespace MvvmCross.Binding.Combiners
{
    /// <summary>Makes one value from the values of several source paths.</summary>
    public interface IMvxValueCombiner
    {
        /// <summary>
        /// In this stub a combiner gets the values already read from each path as a plain list.
        /// MvvmCross's interface passes the source steps instead and also declares members for
        /// writing a value back.
        /// </summary>
        bool TryGetValue(IList<object?> values, out object? value);
    }

    public abstract class MvxValueCombiner : IMvxValueCombiner
    {
        public abstract bool TryGetValue(IList<object?> values, out object? value);

        protected static bool IsTrue(object? value) => value switch
        {
            null => false,
            bool b => b,
            string s => s.Length > 0,
            IConvertible c when value.GetType().IsPrimitive => c.ToDouble(CultureInfo.InvariantCulture) != 0,
            _ => true,
        };
    }

    public class MvxInvertedValueCombiner : MvxValueCombiner
    {
        public override bool TryGetValue(IList<object?> values, out object? value)
        {
            value = !IsTrue(values.FirstOrDefault());
            return true;
        }
    }

    public class MvxOrValueCombiner : MvxValueCombiner
    {
        public override bool TryGetValue(IList<object?> values, out object? value)
        {
            value = values.Any(IsTrue);
            return true;
        }
    }

    public class MvxAndValueCombiner : MvxValueCombiner
    {
        public override bool TryGetValue(IList<object?> values, out object? value)
        {
            value = values.Count > 0 && values.All(IsTrue);
            return true;
        }
    }
}
