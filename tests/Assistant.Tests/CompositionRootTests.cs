/*
 * Verifies that every interface the composition root registers can be resolved once the app has
 * started. The shared StartedApp fixture starts the app once. The test then runs Instantiate and
 * Initialize a second time against a RecordingContainer that wraps the started container. The
 * wrapper notes the interface type of each registration call before passing the call on.
 * Afterwards, each noted interface is resolved through the wrapped container by reflection.
 */
using Android.Runtime;
using Assistant.IoC;
using RENRILIO.IoC.Abstract;
using Xunit;

namespace Assistant.Tests;

// The start chain (jobs.md): Android creates the Application; its OnCreate sets the container and runs the Setup,
// which initialises Assistant.App and its CompositionRoot. Every interface the CompositionRoot registers must then
// resolve, with the platform services the Setup registers.
[Collection(nameof(StartedApp))]
public class CompositionRootTests
{
    [Fact]
    public void AfterTheAppsStart_EveryInterfaceTheCompositionRootRegisters_Resolves()
    {
        // Wrapping the started container keeps the platform services from start-up available when
        // the recorded interfaces are resolved.
        var registrations = new RecordingContainer(BaseCompositionRoot.Container);
        CompositionRoot.Instantiate(registrations).Initialize();

        // Without this check, a run that records nothing would pass, because the loop would have
        // nothing to check.
        Assert.NotEmpty(registrations.Interfaces);
        foreach (var type in registrations.Interfaces)
        {
            // Resolve<T> is generic, so each recorded Type is bound with MakeGenericMethod. The
            // type's full name serves as the failure message.
            var resolve = typeof(IIoCProvider).GetMethod(nameof(IIoCProvider.Resolve))!.MakeGenericMethod(type);
            Assert.True(resolve.Invoke(registrations.Inner, null) is not null, type.FullName);
        }
    }

    /// <summary>
    /// Only the five registration members record a type. Resolve, TryResolve, IocConstruct and
    /// CallbackWhenRegistered pass the call on without recording.
    /// </summary>
    private sealed class RecordingContainer(IIoCProvider inner) : IIoCProvider
    {
        public IIoCProvider Inner { get; } = inner;

        public List<Type> Interfaces { get; } = new();

        public void RegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => Record<TInterface>(() => Inner.RegisterSingleton<TInterface, TType>());

        public void RegisterSingleton<TInterface, TType>(Func<IIoCProvider, TType> constructor) where TInterface : class where TType : class, TInterface
            => Record<TInterface>(() => Inner.RegisterSingleton<TInterface, TType>(constructor));

        public void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
            => Record<TInterface>(() => Inner.RegisterSingleton(constructor));

        public void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => Record<TInterface>(() => Inner.RegisterType<TInterface, TType>());

        /// <summary>
        /// Records first, like Record does, but returns the constructed instance, which the
        /// Action-based helper cannot pass back.
        /// </summary>
        public TType ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            Interfaces.Add(typeof(TInterface));
            return Inner.ConstructAndRegisterSingleton<TInterface, TType>();
        }

        public T Resolve<T>() where T : class => Inner.Resolve<T>();

        public bool TryResolve<T>(out T resolved) where T : class => Inner.TryResolve(out resolved);

        public T IocConstruct<T>() where T : class => Inner.IocConstruct<T>();

        public void CallbackWhenRegistered(Type type, Action action) => Inner.CallbackWhenRegistered(type, action);

        private void Record<TInterface>(Action register)
        {
            Interfaces.Add(typeof(TInterface));
            register();
        }
    }
}

/// <summary>The app started in this process as Android starts it: the Application is created and its OnCreate runs.</summary>
public sealed class StartedApp
{
    /// <summary>
    /// Sets ASSISTANT_DATA_DIR to a newly created temporary folder before OnCreate runs. The
    /// Android Application is created with a zero handle and OnCreate is called directly.
    /// </summary>
    public StartedApp()
    {
        System.Environment.SetEnvironmentVariable("ASSISTANT_DATA_DIR", Directory.CreateTempSubdirectory("assistant-app-").FullName);
        new Assistant.Droid.Application(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
    }
}

/// <summary>
/// xUnit creates this fixture once and shares it among all test classes marked with this
/// collection, so they run against one started app.
/// </summary>
[CollectionDefinition(nameof(StartedApp))]
public sealed class StartedAppCollection : ICollectionFixture<StartedApp>;
