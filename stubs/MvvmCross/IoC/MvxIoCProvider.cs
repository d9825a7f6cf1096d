// Stand-in for MvvmCross (MvvmCross.IoC): the IoC container - types, singletons, lazy singletons and factories,
// resolve / try-resolve, construction with constructor injection, callbacks when a type gets registered.
using System.Reflection;
using MvvmCross.Base;
using MvvmCross.Exceptions;

namespace MvvmCross.IoC
{
    /// <summary>
    /// Maps each registered type to a resolver that does one of four things: returns a fixed
    /// instance, calls a factory, builds a mapped type through constructor injection, or builds a
    /// singleton once on first use. Resolve throws for a type with no registration, and TryResolve
    /// returns false; neither builds an unregistered type. Registering replaces any earlier entry
    /// for that type, then runs the callbacks queued for it outside the lock. The table is read
    /// under one lock, but each resolver runs after that lock is released, so factories can resolve
    /// their own dependencies. A new container resolves IMvxIoCProvider to itself.
    /// </summary>
    public interface IMvxIoCProvider
    {
        bool CanResolve<T>();
        bool CanResolve(Type type);

        T Resolve<T>();
        object Resolve(Type type);
        bool TryResolve<T>(out T resolved);
        bool TryResolve(Type type, out object? resolved);

        void RegisterType<TFrom, TTo>() where TTo : TFrom;
        void RegisterType<TInterface>(Func<TInterface> constructor);
        void RegisterType(Type type, Func<object> constructor);
        void RegisterType(Type typeFrom, Type typeTo);

        void RegisterSingleton<TInterface>(TInterface theObject);
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor);
        void RegisterSingleton(Type type, object theObject);
        void RegisterSingleton(Type type, Func<object> theConstructor);

        void LazyConstructAndRegisterSingleton<TInterface, TType>() where TType : TInterface;
        void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor);
        void LazyConstructAndRegisterSingleton(Type type, Func<object> constructor);
        TInterface ConstructAndRegisterSingleton<TInterface, TType>() where TType : TInterface;

        T IoCConstruct<T>();
        object IoCConstruct(Type type);

        void CallbackWhenRegistered<T>(Action action);
        void CallbackWhenRegistered(Type type, Action action);
    }

    public class MvxIoCResolveException : MvxException
    {
        public MvxIoCResolveException(string messageFormat, params object?[] args)
            : base(messageFormat, args)
        {
        }

        public MvxIoCResolveException(Exception inner, string messageFormat, params object?[] args)
            : base(inner, messageFormat, args)
        {
        }
    }

    /// <summary>The container. One instance serves the app (<see cref="Mvx.IoCProvider"/>).</summary>
    public class MvxIoCProvider : MvxSingleton<IMvxIoCProvider>, IMvxIoCProvider
    {
        private interface IResolver
        {
            object Resolve(MvxIoCProvider provider);
        }

        private sealed class InstanceResolver : IResolver
        {
            private readonly object instance;
            public InstanceResolver(object instance) => this.instance = instance;
            public object Resolve(MvxIoCProvider provider) => instance;
        }

        private sealed class FactoryResolver : IResolver
        {
            private readonly Func<object> factory;
            public FactoryResolver(Func<object> factory) => this.factory = factory;
            public object Resolve(MvxIoCProvider provider) => factory();
        }

        private sealed class TypeResolver : IResolver
        {
            private readonly Type type;
            public TypeResolver(Type type) => this.type = type;
            public object Resolve(MvxIoCProvider provider) => provider.IoCConstruct(type);
        }

        private sealed class LazySingletonResolver : IResolver
        {
            private readonly Func<object> factory;
            private readonly object gate = new();
            private object? instance;
            private bool creating;

            public LazySingletonResolver(Func<object> factory) => this.factory = factory;

            public object Resolve(MvxIoCProvider provider)
            {
                if (instance != null)
                    return instance;
                lock (gate)
                {
                    if (instance != null)
                        return instance;
                    if (creating)
                        throw new MvxIoCResolveException("Circular reference while creating a singleton");
                    creating = true;
                    try
                    {
                        instance = factory() ?? throw new MvxIoCResolveException("Singleton factory returned null");
                    }
                    finally
                    {
                        creating = false;
                    }
                    return instance;
                }
            }
        }

        private readonly Dictionary<Type, IResolver> resolvers = new();
        private readonly Dictionary<Type, List<Action>> waiters = new();
        private readonly object gate = new();

        public MvxIoCProvider()
        {
            // The container resolves itself (view models and services may take it in their constructor).
            resolvers[typeof(IMvxIoCProvider)] = new InstanceResolver(this);
        }

        /// <summary>Creates the app's container unless one exists; returns the one in use.</summary>
        public static IMvxIoCProvider Initialize()
        {
            lock (typeof(MvxIoCProvider))
                return Instance ?? new MvxIoCProvider();
        }

        public bool CanResolve<T>() => CanResolve(typeof(T));

        public bool CanResolve(Type type)
        {
            lock (gate)
                return FindResolver(type) != null;
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (!TryResolve(type, out var resolved))
                throw new MvxIoCResolveException("Failed to resolve type {0}", type.FullName);
            return resolved!;
        }

        public bool TryResolve<T>(out T resolved)
        {
            if (TryResolve(typeof(T), out var value) && value is T typed)
            {
                resolved = typed;
                return true;
            }
            resolved = default!;
            return false;
        }

        public bool TryResolve(Type type, out object? resolved)
        {
            IResolver? resolver;
            lock (gate)
                resolver = FindResolver(type);
            if (resolver == null)
            {
                resolved = null;
                return false;
            }
            resolved = resolver.Resolve(this);
            return resolved != null;
        }

        public void RegisterType<TFrom, TTo>() where TTo : TFrom => RegisterType(typeof(TFrom), typeof(TTo));

        public void RegisterType<TInterface>(Func<TInterface> constructor) => Register(typeof(TInterface), new FactoryResolver(() => constructor()!));

        public void RegisterType(Type type, Func<object> constructor) => Register(type, new FactoryResolver(constructor));

        public void RegisterType(Type typeFrom, Type typeTo) => Register(typeFrom, new TypeResolver(typeTo));

        public void RegisterSingleton<TInterface>(TInterface theObject) => RegisterSingleton(typeof(TInterface), theObject!);

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) => RegisterSingleton(typeof(TInterface), () => theConstructor()!);

        public void RegisterSingleton(Type type, object theObject)
        {
            if (theObject == null)
                throw new ArgumentNullException(nameof(theObject));
            Register(type, new InstanceResolver(theObject));
        }

        public void RegisterSingleton(Type type, Func<object> theConstructor) => Register(type, new LazySingletonResolver(theConstructor));

        public void LazyConstructAndRegisterSingleton<TInterface, TType>() where TType : TInterface
            => Register(typeof(TInterface), new LazySingletonResolver(() => IoCConstruct(typeof(TType))));

        public void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor)
            => Register(typeof(TInterface), new LazySingletonResolver(() => constructor()!));

        public void LazyConstructAndRegisterSingleton(Type type, Func<object> constructor)
            => Register(type, new LazySingletonResolver(constructor));

        public TInterface ConstructAndRegisterSingleton<TInterface, TType>() where TType : TInterface
        {
            var instance = (TInterface)IoCConstruct(typeof(TType));
            RegisterSingleton(typeof(TInterface), instance!);
            return instance;
        }

        public T IoCConstruct<T>() => (T)IoCConstruct(typeof(T));

        /// <summary>Creates <paramref name="type"/> through its public constructor with the most parameters that can all be supplied
        /// (from the container, or from default values).</summary>
        public object IoCConstruct(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
                throw new MvxIoCResolveException("Cannot construct abstract type {0}", type.FullName);

            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length)
                .ToList();
            if (constructors.Count == 0)
                throw new MvxIoCResolveException("No public constructor on {0}", type.FullName);

            string? failure = null;
            // Constructors are tried from most to fewest parameters, and the first one whose
            // parameters can all be supplied is used; MvvmCross takes only the constructor with
            // the most parameters and throws if one of its parameters cannot be resolved.
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                var values = new object?[parameters.Length];
                var ok = true;
                for (var i = 0; i < parameters.Length && ok; i++)
                {
                    var parameter = parameters[i];
                    if (TryResolve(parameter.ParameterType, out var resolved))
                        values[i] = resolved;
                    else if (parameter.HasDefaultValue)
                        values[i] = parameter.DefaultValue;
                    else
                    {
                        ok = false;
                        failure ??= $"parameter '{parameter.Name}' of type {parameter.ParameterType.FullName} is not registered";
                    }
                }

                if (!ok)
                    continue;

                try
                {
                    return constructor.Invoke(values);
                }
                catch (TargetInvocationException exception) when (exception.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                    throw;
                }
            }

            throw new MvxIoCResolveException("Failed to construct {0}: {1}", type.FullName, failure);
        }

        public void CallbackWhenRegistered<T>(Action action) => CallbackWhenRegistered(typeof(T), action);

        public void CallbackWhenRegistered(Type type, Action action)
        {
            lock (gate)
            {
                if (!resolvers.ContainsKey(type))
                {
                    if (!waiters.TryGetValue(type, out var list))
                        waiters[type] = list = new List<Action>();
                    list.Add(action);
                    return;
                }
            }
            action();
        }

        private void Register(Type type, IResolver resolver)
        {
            List<Action>? toCall;
            lock (gate)
            {
                resolvers[type] = resolver;
                if (waiters.TryGetValue(type, out toCall))
                    waiters.Remove(type);
            }
            if (toCall != null)
                foreach (var action in toCall)
                    action();
        }

        private IResolver? FindResolver(Type type)
            => resolvers.TryGetValue(type, out var resolver) ? resolver : null;
    }

    /// <summary>Placeholder the linker hint file constructs; injects nothing.</summary>
    public class MvxPropertyInjector
    {
    }
}
