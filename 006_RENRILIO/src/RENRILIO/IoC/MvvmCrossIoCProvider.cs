/*
 * Forwards every IIoCProvider call to MvvmCross's IMvxIoCProvider. The MvvmCross provider is not
 * stored: the injected delegate is called each time it is needed, so each call reaches whichever
 * provider the delegate returns at that moment.
 */
using MvvmCross.IoC;
using RENRILIO.IoC.Abstract;

namespace RENRILIO.IoC;

public class MvvmCrossIoCProvider : IIoCProvider
{
    private readonly Func<IMvxIoCProvider> getProvider;

    public MvvmCrossIoCProvider(Func<IMvxIoCProvider> getProvider)
    {
        this.getProvider = getProvider;
    }

    private IMvxIoCProvider Provider => getProvider();

    public void RegisterSingleton<TInterface, TType>()
        where TInterface : class
        where TType : class, TInterface
    {
        // The factory runs when MvvmCross first resolves TInterface and reads Provider again at
        // that point, so TType is built by the provider that is current then.
        Provider.RegisterSingleton<TInterface>(() => Provider.IoCConstruct<TType>());
    }

    public void RegisterSingleton<TInterface, TType>(Func<IIoCProvider, TType> constructor)
        where TInterface : class
        where TType : class, TInterface
    {
        // The factory gets this adapter, not the MvvmCross provider, so it resolves through
        // IIoCProvider.
        Provider.RegisterSingleton<TInterface>(() => constructor(this));
    }

    public void RegisterSingleton<TInterface>(Func<TInterface> constructor)
        where TInterface : class
    {
        Provider.RegisterSingleton<TInterface>(constructor);
    }

    public void RegisterType<TInterface, TType>()
        where TInterface : class
        where TType : class, TInterface
    {
        Provider.RegisterType<TInterface, TType>();
    }

    public TType ConstructAndRegisterSingleton<TInterface, TType>()
        where TInterface : class
        where TType : class, TInterface
    {
        // MvvmCross returns the instance typed as TInterface; the cast cannot fail, because TType
        // derives from it.
        return (TType)Provider.ConstructAndRegisterSingleton<TInterface, TType>();
    }

    public T Resolve<T>()
        where T : class
    {
        return Provider.Resolve<T>();
    }

    public bool TryResolve<T>(out T resolved)
        where T : class
    {
        return Provider.TryResolve(out resolved);
    }

    public T IocConstruct<T>()
        where T : class
    {
        return Provider.IoCConstruct<T>();
    }

    public void CallbackWhenRegistered(Type type, Action action)
    {
        Provider.CallbackWhenRegistered(type, action);
    }
}
