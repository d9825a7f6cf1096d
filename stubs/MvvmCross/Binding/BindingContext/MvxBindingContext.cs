// Stand-in for MvvmCross (MvvmCross.Binding.BindingContext, MvvmCross.Binding.Extensions, MvvmCross.Binding.Attributes):
// binding contexts (a data context shared by the bindings of a view), fluent binding sets
// (Bind(view).For(v => v.X).To(vm => vm.Y).WithConversion(...).OneWay(), applied on Dispose), enumerable helpers.
using System.Collections;
using System.Linq.Expressions;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Combiners;
using MvvmCross.Base;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext : IDisposable
    {
        object? DataContext { get; set; }

        event EventHandler? DataContextChanged;

        void DelayBind(Action action);

        void RegisterBinding(object target, IMvxUpdateableBinding binding);

        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>Holds the bindings of a view; setting <see cref="DataContext"/> rebinds them all to the new source.</summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        /// <summary>
        /// Each binding is kept with its target only so that all of them can be cleared together.
        /// Unlike MvvmCross's context, this stub cannot clear the bindings of a single target.
        /// </summary>
        private readonly List<KeyValuePair<object, IMvxUpdateableBinding>> bindings = new();
        private readonly List<Action> delayedActions = new();
        private object? dataContext;

        public MvxBindingContext()
        {
        }

        public MvxBindingContext(object? dataContext)
        {
            this.dataContext = dataContext;
        }

        public event EventHandler? DataContextChanged;

        public virtual object? DataContext
        {
            get => dataContext;
            set
            {
                if (ReferenceEquals(dataContext, value))
                    return;
                dataContext = value;
                foreach (var binding in Snapshot())
                    binding.Value.DataContext = value;
                if (value != null)
                    RunDelayedActions();
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Runs <paramref name="action"/> now when there is a data context, else when it is set.</summary>
        public virtual void DelayBind(Action action)
        {
            if (dataContext != null)
            {
                action();
                return;
            }
            lock (delayedActions)
                delayedActions.Add(action);
        }

        public virtual void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            lock (bindings)
                bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(target, binding));
            binding.DataContext = dataContext;
        }

        public virtual void ClearAllBindings()
        {
            List<KeyValuePair<object, IMvxUpdateableBinding>> removed;
            lock (bindings)
            {
                removed = bindings.ToList();
                bindings.Clear();
            }
            foreach (var pair in removed)
                pair.Value.Dispose();
            lock (delayedActions)
                delayedActions.Clear();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
                ClearAllBindings();
        }

        private List<KeyValuePair<object, IMvxUpdateableBinding>> Snapshot()
        {
            lock (bindings)
                return bindings.ToList();
        }

        private void RunDelayedActions()
        {
            Action[] actions;
            lock (delayedActions)
            {
                actions = delayedActions.ToArray();
                delayedActions.Clear();
            }
            foreach (var action in actions)
                action();
        }
    }

    /// <summary>
    /// This class adds nothing to MvxBindingContext in this stub, so bindings update synchronously
    /// on the thread that sets the data context. MvvmCross's task-based context can run those
    /// updates on a background task instead.
    /// </summary>
    public class MvxTaskBasedBindingContext : MvxBindingContext
    {
        public MvxTaskBasedBindingContext()
        {
        }

        public MvxTaskBasedBindingContext(object? dataContext)
            : base(dataContext)
        {
        }
    }

    /// <summary>What one fluent binding description collected.</summary>
    public sealed class MvxBindingDescriptionState
    {
        internal MvxBindingDescriptionState(object? target)
        {
            Target = target;
        }

        public object? Target { get; }
        public string? TargetName { get; set; }
        public string? SourcePath { get; set; }
        public List<string>? CombinedPaths { get; set; }
        public IMvxValueCombiner? Combiner { get; set; }
        public IMvxValueConverter? Converter { get; set; }
        public object? ConverterParameter { get; set; }
        public MvxBindingMode Mode { get; set; } = MvxBindingMode.Default;
    }

    public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
    {
        internal MvxFluentBindingDescription(MvxBindingDescriptionState state)
        {
            State = state;
        }

        internal MvxBindingDescriptionState State { get; }

        protected TTarget? Target => State.Target as TTarget;

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            State.TargetName = targetPropertyName;
            return this;
        }

        /// <summary>The target: a property (v => v.Text) or a binding name method (v => v.BindClick()).</summary>
        public MvxFluentBindingDescription<TTarget, TSource> For<TTargetProperty>(Expression<Func<TTarget, TTargetProperty>> targetPropertyPath)
        {
            State.TargetName = MvxBindingExpressions.GetTargetName(targetPropertyPath, State.Target);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            State.SourcePath = sourcePropertyPath;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource, TSourceValue> To<TSourceValue>(Expression<Func<TSource, TSourceValue>> sourceProperty)
        {
            State.SourcePath = MvxBindingExpressions.GetSourcePath(sourceProperty);
            return new MvxFluentBindingDescription<TTarget, TSource, TSourceValue>(State);
        }

        public MvxFluentBindingDescription<TTarget, TSource> ByCombining(IMvxValueCombiner combiner, params Expression<Func<TSource, object>>[] properties)
        {
            State.Combiner = combiner;
            State.CombinedPaths = properties.Select(p => MvxBindingExpressions.GetSourcePath(p)).ToList();
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object? converterParameter = null)
        {
            State.Converter = converter;
            State.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TValueConverter>(object? converterParameter = null)
            where TValueConverter : IMvxValueConverter, new()
            => WithConversion(new TValueConverter(), converterParameter);

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            State.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => Mode(MvxBindingMode.OneWay);

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);

        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => Mode(MvxBindingMode.OneTime);
    }

    /// <summary>A description whose source value type is known, so a conversion can be a lambda of it.</summary>
    public class MvxFluentBindingDescription<TTarget, TSource, TSourceValue> : MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
    {
        internal MvxFluentBindingDescription(MvxBindingDescriptionState state)
            : base(state)
        {
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TTo>(Func<TSourceValue, TTo> convert, Func<TTo, TSourceValue>? convertBack = null)
            => WithConversion(new MvxFuncValueConverter<TSourceValue, TTo>(convert, convertBack));
    }

    internal sealed class MvxFuncValueConverter<TFrom, TTo> : MvxValueConverter<TFrom, TTo>
    {
        private readonly Func<TFrom, TTo> convert;
        private readonly Func<TTo, TFrom>? convertBack;

        public MvxFuncValueConverter(Func<TFrom, TTo> convert, Func<TTo, TFrom>? convertBack)
        {
            this.convert = convert;
            this.convertBack = convertBack;
        }

        protected override TTo Convert(TFrom value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => convert(value);

        protected override TFrom ConvertBack(TTo value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
            => convertBack != null ? convertBack(value) : throw new NotSupportedException("No ConvertBack given for this binding");
    }

    /// <summary>Collects binding descriptions for an owner; <see cref="Apply"/> (or Dispose) creates the bindings in the
    /// owner's binding context.</summary>
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> : IDisposable
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget bindingContextOwner;
        private readonly List<MvxBindingDescriptionState> descriptions = new();

        public MvxFluentBindingDescriptionSet(TOwningTarget bindingContextOwner)
        {
            this.bindingContextOwner = bindingContextOwner;
        }

        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind() => Bind(bindingContextOwner);

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var state = new MvxBindingDescriptionState(childTarget);
            if (childTarget != null)
                descriptions.Add(state);
            else
                MvxTrace.Warning("Binding target is null in the binding set of {0}: binding skipped", typeof(TOwningTarget).Name);
            return new MvxFluentBindingDescription<TChildTarget, TSource>(state);
        }

        public virtual void Apply()
        {
            var context = bindingContextOwner.BindingContext
                          ?? throw new InvalidOperationException($"{bindingContextOwner.GetType().Name} has no BindingContext");
            foreach (var state in descriptions)
                context.RegisterBinding(state.Target!, CreateBinding(state));
            descriptions.Clear();
        }

        public void Dispose()
        {
            Apply();
            GC.SuppressFinalize(this);
        }

        private static IMvxUpdateableBinding CreateBinding(MvxBindingDescriptionState state)
        {
            var target = state.Target!;
            var targetName = state.TargetName;
            if (string.IsNullOrEmpty(targetName))
            {
                var lookup = MvxBindingBuilder.EnsureRegistered().Resolve<IMvxBindingNameLookup>();
                if (!lookup.TryDefaultBindingNameFor(target.GetType(), out targetName))
                    throw new InvalidOperationException($"No default binding name for {target.GetType().FullName}: use For(...)");
            }

            return new MvxFullBinding(new MvxBindingRequest
            {
                Target = target,
                TargetName = targetName!,
                SourcePaths = state.Combiner != null ? state.CombinedPaths ?? new List<string>() : new List<string> { state.SourcePath ?? string.Empty },
                Combiner = state.Combiner,
                Converter = state.Converter,
                ConverterParameter = state.ConverterParameter,
                Mode = state.Mode,
            });
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget self)
            where TTarget : class, IMvxBindingContextOwner
            => new(self);
    }
}

namespace MvvmCross.Binding.Extensions
{
    /// <summary>Helpers on non-generic IEnumerable (adapters' ItemsSource).</summary>
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable? source)
        {
            if (source == null)
                return 0;
            if (source is ICollection collection)
                return collection.Count;
            var count = 0;
            var enumerator = source.GetEnumerator();
            while (enumerator.MoveNext())
                count++;
            return count;
        }

        public static int GetPosition(this IEnumerable? items, object? item)
        {
            if (items == null)
                return -1;
            if (items is IList list)
                return list.IndexOf(item);
            var index = 0;
            foreach (var candidate in items)
            {
                if (Equals(candidate, item))
                    return index;
                index++;
            }
            return -1;
        }

    }
}

namespace MvvmCross.Binding.Attributes
{
    /// <summary>Marks a view property that the view clears after its bindings are cleared.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MvxSetToNullAfterBindingAttribute : Attribute
    {
    }
}
