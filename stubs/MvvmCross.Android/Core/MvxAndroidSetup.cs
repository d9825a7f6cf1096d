// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.Core): the Android setup and its singleton.
// Initializing creates the app (TApp), registers the platform services (top activity and activity lifetime, UI thread
// dispatcher, logging), the view model loader, the views (view model type <-> activity/fragment type found across
// AndroidViewAssemblies), the presenter, view dispatcher and navigation service, the binding registries (standard
// Android targets, then the Setup's FillTargetFactories / FillBindingNames) and the value converters, then runs the
// app's Initialize. The app's Application class registers its Setup type with RegisterSetupType<TSetup>().
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Color;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Core
{
    public interface IMvxAndroidSetup
    {
        void PlatformInitialize(Application application);

        void Initialize();
    }

    public abstract class MvxAndroidSetup : IMvxAndroidSetup
    {
        private IEnumerable<Assembly>? androidViewAssemblies;

        protected Application? ApplicationContext { get; private set; }

        /// <summary>The assemblies holding the activities and fragments: the Setup's.</summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => androidViewAssemblies ??= new[] { GetType().Assembly };

        /// <summary>The assemblies scanned for value converters: the app's and the Setup's.</summary>
        protected virtual IEnumerable<Assembly> ValueConverterAssemblies => new[] { GetType().Assembly, CreateAppType().Assembly }.Distinct();

        public void PlatformInitialize(Application application) => ApplicationContext = application;

        /// <summary>
        /// Unlike MvvmCross's own setup, this Initialize creates no plugin manager and loads no
        /// plugins. The colour plugin's native colour and its bindings are instead registered
        /// directly in RegisterDefaultSetupDependencies and FillTargetFactories.
        /// </summary>
        public virtual void Initialize()
        {
            var iocProvider = Mvx.IoCProvider;
            RegisterDefaultSetupDependencies(iocProvider);
            InitializeLoggingServices(iocProvider);
            InitializeFirstChance(iocProvider);

            var app = CreateApp(iocProvider);
            iocProvider.RegisterSingleton(app);
            iocProvider.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader(app));

            InitializeViewsContainer(iocProvider);
            InitializeBindings(iocProvider);
            InitializeViewDispatcher(iocProvider);

            app.Initialize();
            InitializeNavigationService(iocProvider);

            InitializeValueConverters(iocProvider);
            InitializeLastChance(iocProvider);
        }

        protected virtual void RegisterDefaultSetupDependencies(IMvxIoCProvider iocProvider)
        {
            var monitor = new MvxAndroidLifetimeMonitor();
            iocProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(monitor);
            iocProvider.RegisterSingleton<IMvxAndroidActivityLifetimeListener>(monitor);
            ApplicationContext?.RegisterActivityLifecycleCallbacks(monitor);

            iocProvider.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new MvxAndroidMainThreadDispatcher());
            iocProvider.RegisterSingleton<IMvxNativeColor>(new MvxAndroidColor());
        }

        protected virtual void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
        }

        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
        }

        /// <summary>
        /// In this stub, CreateLogProvider and CreateLogFactory default to null, so
        /// InitializeLoggingServices registers no logger unless a Setup overrides them. In
        /// MvvmCross a Setup must supply both.
        /// </summary>
        protected virtual ILoggerProvider? CreateLogProvider() => null;

        protected virtual ILoggerFactory? CreateLogFactory() => null;

        protected virtual void InitializeLoggingServices(IMvxIoCProvider iocProvider)
        {
            var factory = CreateLogFactory();
            var provider = CreateLogProvider();
            if (factory != null)
                iocProvider.RegisterSingleton(factory);
            if (provider != null)
                iocProvider.RegisterSingleton(provider);
        }

        protected abstract Type CreateAppType();

        protected abstract IMvxApplication CreateApp(IMvxIoCProvider iocProvider);

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        /// <summary>Finds the view of each view model: the activities and fragments of <see cref="AndroidViewAssemblies"/>
        /// by the view model type they show.</summary>
        protected virtual void InitializeViewsContainer(IMvxIoCProvider iocProvider)
        {
            var container = new MvxViewsContainer();
            container.AddAll(new MvxViewModelViewLookupBuilder().Build(AndroidViewAssemblies));
            iocProvider.RegisterSingleton<IMvxViewsContainer>(container);
            iocProvider.RegisterSingleton<IMvxViewModelTypeFinder>(new MvxViewModelViewTypeFinder(AndroidViewAssemblies, container));
        }

        protected virtual void InitializeViewDispatcher(IMvxIoCProvider iocProvider)
        {
            var presenter = CreateViewPresenter();
            iocProvider.RegisterSingleton(presenter);
            iocProvider.RegisterSingleton<IMvxViewPresenter>(presenter);
            var dispatcher = new MvxViewDispatcher(presenter, iocProvider.Resolve<IMvxMainThreadAsyncDispatcher>());
            iocProvider.RegisterSingleton<IMvxViewDispatcher>(dispatcher);
        }

        /// <summary>The app registers its own navigation service in Initialize; else the default one.</summary>
        protected virtual void InitializeNavigationService(IMvxIoCProvider iocProvider)
        {
            if (!iocProvider.CanResolve<IMvxNavigationService>())
                iocProvider.LazyConstructAndRegisterSingleton<IMvxNavigationService, MvxNavigationService>();
        }

        protected virtual void InitializeBindings(IMvxIoCProvider iocProvider)
        {
            var targets = new MvxTargetBindingFactoryRegistry();
            iocProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(targets);
            iocProvider.RegisterSingleton<IMvxTargetBindingFactory>(targets);
            FillTargetFactories(targets);

            var names = new MvxBindingNameRegistry();
            iocProvider.RegisterSingleton<IMvxBindingNameRegistry>(names);
            iocProvider.RegisterSingleton<IMvxBindingNameLookup>(names);
            FillBindingNames(names);
        }

        /// <summary>The standard Android targets and the colour plugin's; Setups add their own after calling base.</summary>
        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            MvxAndroidPropertyBinding.RegisterTargets(registry);
            MvxColorBindings.Register(registry);
        }

        protected virtual void FillBindingNames(IMvxBindingNameRegistry registry) => MvxAndroidPropertyBinding.RegisterDefaultNames(registry);

        /// <summary>Every concrete IMvxValueConverter of <see cref="ValueConverterAssemblies"/> with a public parameterless
        /// constructor, by its name less "ValueConverter"/"Converter".</summary>
        protected virtual void InitializeValueConverters(IMvxIoCProvider iocProvider)
        {
            var converters = new MvxValueConverterNames();
            foreach (var type in ValueConverterAssemblies.Distinct().SelectMany(LoadableTypes))
            {
                if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters || !typeof(IMvxValueConverter).IsAssignableFrom(type)
                    || type.GetConstructor(Type.EmptyTypes) == null)
                    continue;
                converters.AddOrOverwrite(MvxValueConverterNames.NameOf(type), type);
            }
            iocProvider.RegisterSingleton(converters);
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(t => t != null)!;
            }
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup
        where TApplication : class, IMvxApplication, new()
    {
        protected override Type CreateAppType() => typeof(TApplication);

        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider) => new TApplication();
    }

    /// <summary>The value converters by name (each created when first asked for).</summary>
    public class MvxValueConverterNames
    {
        private readonly Dictionary<string, Lazy<IMvxValueConverter>> converters = new();

        public static string NameOf(Type converterType)
        {
            var name = converterType.Name;
            foreach (var suffix in new[] { "ValueConverter", "Converter" })
            {
                if (name.EndsWith(suffix, StringComparison.Ordinal) && name.Length > suffix.Length)
                    return name.Substring(0, name.Length - suffix.Length);
            }
            return name;
        }

        public void AddOrOverwrite(string name, IMvxValueConverter converter)
        {
            lock (converters)
                converters[name] = new Lazy<IMvxValueConverter>(converter);
        }

        public void AddOrOverwrite(string name, Type converterType)
        {
            lock (converters)
                converters[name] = new Lazy<IMvxValueConverter>(() => (IMvxValueConverter)Activator.CreateInstance(converterType)!);
        }

        public IMvxValueConverter? Find(string name)
        {
            Lazy<IMvxValueConverter>? converter;
            lock (converters)
            {
                if (!converters.TryGetValue(name, out converter))
                    return null;
            }
            return converter.Value;
        }
    }

    /// <summary>Runs actions on the Android main (UI) thread.</summary>
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadAsyncDispatcher
    {
        private readonly Handler handler = new(Looper.MainLooper);

        public bool IsOnMainThread => Looper.MainLooper.IsCurrentThread;

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
            => ExecuteOnMainThreadAsync(() =>
            {
                action();
                return Task.CompletedTask;
            }, maskExceptions);

        public Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            if (IsOnMainThread)
                return Run(action, maskExceptions);
            var completion = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            handler.Post(() => _ = RunAndComplete(action, maskExceptions, completion));
            return completion.Task;
        }

        private static async Task RunAndComplete(Func<Task> action, bool maskExceptions, TaskCompletionSource completion)
        {
            try
            {
                await Run(action, maskExceptions).ConfigureAwait(true);
                completion.TrySetResult();
            }
            catch (Exception exception)
            {
                completion.TrySetException(exception);
            }
        }

        private static async Task Run(Func<Task> action, bool maskExceptions)
        {
            try
            {
                await action().ConfigureAwait(true);
            }
            catch (Exception exception) when (maskExceptions)
            {
                MvxTrace.Error("Exception masked on main thread: {0}", exception);
            }
        }
    }

    /// <summary>The one setup of the process: created from the Setup type the Application registered, initialized once.</summary>
    public class MvxAndroidSetupSingleton : MvxSingleton<MvxAndroidSetupSingleton>
    {
        private static Type? setupType;
        private static readonly object Lock = new();
        private IMvxAndroidSetup? setup;
        private bool initialized;

        public static void RegisterSetupType(Type type)
        {
            if (!typeof(IMvxAndroidSetup).IsAssignableFrom(type))
                throw new MvxException("{0} is not an Android setup", type.FullName);
            setupType = type;
        }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context? applicationContext)
        {
            lock (Lock)
            {
                var instance = Instance ?? new MvxAndroidSetupSingleton();
                if (instance.setup == null)
                {
                    var type = setupType ?? throw new MvxException("No setup type registered: call RegisterSetupType<TSetup>() in the Application's constructor");
                    instance.setup = (IMvxAndroidSetup)Activator.CreateInstance(type)!;
                    var application = applicationContext as Application ?? applicationContext?.ApplicationContext as Application ?? Application.Context as Application;
                    if (application != null)
                        instance.setup.PlatformInitialize(application);
                }
                return instance;
            }
        }

        public IMvxAndroidSetup? Setup => setup;

        public bool IsInitialized => initialized;

        public void EnsureInitialized()
        {
            lock (Lock)
            {
                if (initialized)
                    return;
                initialized = true;
                setup!.Initialize();
            }
        }
    }

    public static class MvxSetupExtensions
    {
        /// <summary>Registers the Setup type the app initializes with.</summary>
        public static void RegisterSetupType<TSetup>(this IMvxAndroidApplication application)
            where TSetup : IMvxAndroidSetup, new()
            => MvxAndroidSetupSingleton.RegisterSetupType(typeof(TSetup));
    }
}
