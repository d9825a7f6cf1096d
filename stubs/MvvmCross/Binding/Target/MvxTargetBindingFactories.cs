// Stand-in for MvvmCross (MvvmCross.Binding.Bindings.Target.Construction, MvvmCross.Binding.BindingContext): the registry
// of target binding factories (custom factories by target type and name; else reflection on a property or an event)
// and the registry of default binding names per view type (used when a binding has no For(...)).
using System.Linq.Expressions;
using System.Reflection;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public class MvxTypeAndNamePair
    {
        public MvxTypeAndNamePair(Type type, string name)
        {
            Type = type;
            Name = name;
        }

        public Type Type { get; }

        public string Name { get; }
    }

    public interface IMvxTargetBindingFactory
    {
        IMvxTargetBinding? CreateBinding(object target, string targetName);
    }

    public interface IMvxPluginTargetBindingFactory : IMvxTargetBindingFactory
    {
        IEnumerable<MvxTypeAndNamePair> SupportedTypes { get; }
    }

    public interface IMvxTargetBindingFactoryRegistry : IMvxTargetBindingFactory
    {
        void RegisterFactory(IMvxPluginTargetBindingFactory factory);

        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding? binding);
    }

    /// <summary>Makes the target binding named <c>targetName</c> for views of type <typeparamref name="TTarget"/>.</summary>
    public class MvxCustomBindingFactory<TTarget> : IMvxPluginTargetBindingFactory where TTarget : class
    {
        private readonly string targetName;
        private readonly Func<TTarget, IMvxTargetBinding> targetBindingCreator;

        public MvxCustomBindingFactory(string targetName, Func<TTarget, IMvxTargetBinding> targetBindingCreator)
        {
            this.targetName = targetName;
            this.targetBindingCreator = targetBindingCreator;
        }

        public IEnumerable<MvxTypeAndNamePair> SupportedTypes => new[] { new MvxTypeAndNamePair(typeof(TTarget), targetName) };

        public IMvxTargetBinding? CreateBinding(object target, string targetName)
            => target is TTarget typed && targetName == this.targetName ? targetBindingCreator(typed) : null;
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<(Type Type, string Name), IMvxPluginTargetBindingFactory> factories = new();

        /// <summary>A later registration for the same view type and name replaces the earlier one.</summary>
        public void RegisterFactory(IMvxPluginTargetBindingFactory factory)
        {
            lock (factories)
            {
                foreach (var pair in factory.SupportedTypes)
                    factories[(pair.Type, pair.Name)] = factory;
            }
        }

        public IMvxTargetBinding? CreateBinding(object target, string targetName)
            => TryCreateBinding(target, targetName, out var binding) ? binding : null;

        public virtual bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding? binding)
        {
            binding = null;
            if (target == null || string.IsNullOrEmpty(targetName))
                return false;

            var dot = targetName.IndexOf('.');
            if (dot > 0)
            {
                var head = FindProperty(target.GetType(), targetName.Substring(0, dot));
                var child = head?.GetValue(target);
                return child != null && TryCreateBinding(child, targetName.Substring(dot + 1), out binding);
            }

            binding = TryCreateFromFactories(target, targetName)
                      ?? TryCreateReflectionBinding(target, targetName);
            return binding != null;
        }

        protected virtual IMvxTargetBinding? TryCreateFromFactories(object target, string targetName)
        {
            lock (factories)
            {
                foreach (var type in TypeAndAncestors(target.GetType()))
                {
                    if (factories.TryGetValue((type, targetName), out var factory))
                    {
                        var binding = factory.CreateBinding(target, targetName);
                        if (binding != null)
                            return binding;
                    }
                }
            }
            return null;
        }

        protected virtual IMvxTargetBinding? TryCreateReflectionBinding(object target, string targetName)
        {
            var property = FindProperty(target.GetType(), targetName);
            if (property != null && property.GetIndexParameters().Length == 0)
                return new MvxPropertyInfoTargetBinding(target, property);

            if (target.GetType().GetEvent(targetName) != null)
                return new MvxEventNameTargetBinding(target, targetName);

            return null;
        }

        internal static PropertyInfo? FindProperty(Type type, string name)
        {
            try
            {
                return type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            }
            catch (AmbiguousMatchException)
            {
                // A property hidden with "new": the most derived declaration wins.
                for (var current = type; current != null; current = current.BaseType)
                {
                    var declared = current.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (declared != null)
                        return declared;
                }
                return null;
            }
        }

        /// <summary>The type, its base types, then its interfaces.</summary>
        internal static IEnumerable<Type> TypeAndAncestors(Type type)
        {
            for (var current = type; current != null; current = current.BaseType)
                yield return current;
            foreach (var implemented in type.GetInterfaces())
                yield return implemented;
        }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingNameRegistry
    {
        void AddOrOverwrite(Type type, string name);

        void AddOrOverwrite<T>(Expression<Func<T, object>> nameExpression);
    }

    public interface IMvxBindingNameLookup
    {
        bool TryDefaultBindingNameFor(Type type, out string? name);
    }

    /// <summary>Default binding names per view type; a type without its own entry uses the nearest base type's.</summary>
    public class MvxBindingNameRegistry : IMvxBindingNameRegistry, IMvxBindingNameLookup
    {
        private readonly Dictionary<Type, string> names = new();

        public void AddOrOverwrite(Type type, string name)
        {
            lock (names)
                names[type] = name;
        }

        public void AddOrOverwrite<T>(Expression<Func<T, object>> nameExpression)
            => AddOrOverwrite(typeof(T), MvxBindingExpressions.GetTargetName(nameExpression, null));

        public bool TryDefaultBindingNameFor(Type type, out string? name)
        {
            lock (names)
            {
                foreach (var candidate in MvxTargetBindingFactoryRegistry.TypeAndAncestors(type))
                {
                    if (names.TryGetValue(candidate, out name))
                        return true;
                }
            }
            name = null;
            return false;
        }
    }
}
