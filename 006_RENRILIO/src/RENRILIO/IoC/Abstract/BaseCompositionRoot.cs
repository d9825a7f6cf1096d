/*
 * Holds the process-wide IIoCProvider in a static property and registers types in a fixed order
 * (dependencies, services, repositories, managers, factories, facades) through empty virtual hooks
 * that a derived root overrides. Container stays null until SetContainer runs.
 */
namespace RENRILIO.IoC.Abstract;

public abstract class BaseCompositionRoot
{
    public static IIoCProvider Container { get; private set; }

    public static void SetContainer(IIoCProvider container)
    {
        Container = container;
    }

    public void Initialize()
    {
        RegisterDependencies();
        RegisterServices();
        RegisterRepositories();
        RegisterManagers();
        RegisterFactories();
        RegisterFacades();
    }

    protected virtual void RegisterDependencies()
    {
    }

    protected virtual void RegisterServices()
    {
    }

    protected virtual void RegisterRepositories()
    {
    }

    protected virtual void RegisterManagers()
    {
    }

    protected virtual void RegisterFactories()
    {
    }

    protected virtual void RegisterFacades()
    {
    }
}
