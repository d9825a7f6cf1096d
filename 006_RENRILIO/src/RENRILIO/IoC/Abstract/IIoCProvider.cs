/*
 * Container abstraction: singletons registered from an implementation type, from a factory given
 * the container, or from a plain factory; types registered for resolution; instances resolved,
 * tried or constructed; and an action deferred until a Type is registered.
 */
namespace RENRILIO.IoC.Abstract;

public interface IIoCProvider
{
    void RegisterSingleton<TInterface, TType>()
        where TInterface : class
        where TType : class, TInterface;

    void RegisterSingleton<TInterface, TType>(Func<IIoCProvider, TType> constructor)
        where TInterface : class
        where TType : class, TInterface;

    void RegisterSingleton<TInterface>(Func<TInterface> constructor)
        where TInterface : class;

    void RegisterType<TInterface, TType>()
        where TInterface : class
        where TType : class, TInterface;

    TType ConstructAndRegisterSingleton<TInterface, TType>()
        where TInterface : class
        where TType : class, TInterface;

    T Resolve<T>()
        where T : class;

    /// <summary>
    /// Reports failure by returning false instead of throwing.
    /// </summary>
    bool TryResolve<T>(out T resolved)
        where T : class;

    T IocConstruct<T>()
        where T : class;

    void CallbackWhenRegistered(Type type, Action action);
}
