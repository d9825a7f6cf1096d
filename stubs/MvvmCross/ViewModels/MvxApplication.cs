// Stand-in for MvvmCross (MvvmCross.ViewModels): the application object, app start, view model locator and loader
// (create a view model through IoC and run its lifecycle), view/view-model type lookup.
using System.Reflection;
using MvvmCross.Base;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Views;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// A view model request goes from the loader to the application's locator, which builds the
    /// view model through the IoC container's IoCConstruct and runs its lifecycle. That lifecycle
    /// reloads saved state, calls Prepare (then Prepare with the parameter for parameterized view
    /// models), and stores the task from Initialize on the view model. A cancelled navigation stops
    /// the lifecycle before Prepare or before Initialize. App start runs the application's Startup
    /// once and then navigates to the first view model. A view is paired with its view model
    /// through the generic arguments of the view type and its base classes.
    /// </summary>
    public interface IMvxApplication
    {
        void Initialize();

        Task Startup();

        IMvxViewModelLocator FindViewModelLocator(MvxViewModelRequest request);
    }

    public class MvxApplication : IMvxApplication
    {
        private IMvxViewModelLocator? defaultLocator;

        public IMvxViewModelLocator DefaultViewModelLocator => defaultLocator ??= CreateDefaultViewModelLocator();

        public virtual void Initialize()
        {
        }

        public virtual Task Startup() => Task.CompletedTask;

        public virtual IMvxViewModelLocator FindViewModelLocator(MvxViewModelRequest request) => DefaultViewModelLocator;

        protected virtual IMvxViewModelLocator CreateDefaultViewModelLocator() => new MvxDefaultViewModelLocator();

        /// <summary>The app starts through <typeparamref name="TMvxAppStart"/> (constructed through IoC when first needed).</summary>
        protected void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
            => Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxAppStart, TMvxAppStart>();
    }

    public interface IMvxAppStart
    {
        bool IsStarted { get; }

        Task StartAsync(object? hint = null);
    }

    public abstract class MvxAppStart : IMvxAppStart
    {
        private int isStarted;

        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            Application = application;
            NavigationService = navigationService;
        }

        protected IMvxApplication Application { get; }

        protected IMvxNavigationService NavigationService { get; }

        public bool IsStarted => isStarted != 0;

        /// <summary>Runs <see cref="IMvxApplication.Startup"/> once, then shows the first view model.</summary>
        public virtual async Task StartAsync(object? hint = null)
        {
            if (Interlocked.CompareExchange(ref isStarted, 1, 0) == 1)
                return;

            var applicationHint = await ApplicationStartup(hint).ConfigureAwait(false);
            await NavigateToFirstViewModel(applicationHint ?? hint).ConfigureAwait(false);
        }

        protected virtual async Task<object?> ApplicationStartup(object? hint = null)
        {
            await Application.Startup().ConfigureAwait(false);
            return hint;
        }

        protected abstract Task NavigateToFirstViewModel(object? hint = null);
    }

    public class MvxAppStart<TViewModel> : MvxAppStart where TViewModel : IMvxViewModel
    {
        public MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
            : base(application, navigationService)
        {
        }

        protected override Task NavigateToFirstViewModel(object? hint = null) => NavigationService.Navigate<TViewModel>();
    }

    public interface IMvxViewModelLocator
    {
        IMvxViewModel Load(Type viewModelType, IMvxBundle? parameterValues, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null);

        IMvxViewModel<TParameter> Load<TParameter>(Type viewModelType, TParameter param, IMvxBundle? parameterValues, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null);

        IMvxViewModel Reload(IMvxViewModel viewModel, IMvxBundle? parameterValues, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null);

        IMvxViewModel<TParameter> Reload<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle? parameterValues, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null);
    }

    /// <summary>Creates view models through IoC (constructor injection) and runs their lifecycle.</summary>
    public class MvxDefaultViewModelLocator : IMvxViewModelLocator
    {
        public virtual IMvxViewModel Load(Type viewModelType, IMvxBundle? parameterValues, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null)
        {
            var viewModel = Construct<IMvxViewModel>(viewModelType);
            RunViewModelLifecycle(viewModel, parameterValues, savedState, navigationArgs);
            return viewModel;
        }

        public virtual IMvxViewModel<TParameter> Load<TParameter>(Type viewModelType, TParameter param, IMvxBundle? parameterValues, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null)
        {
            var viewModel = Construct<IMvxViewModel<TParameter>>(viewModelType);
            RunViewModelLifecycle(viewModel, param, parameterValues, savedState, navigationArgs);
            return viewModel;
        }

        public virtual IMvxViewModel Reload(IMvxViewModel viewModel, IMvxBundle? parameterValues, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null)
        {
            RunViewModelLifecycle(viewModel, parameterValues, savedState, navigationArgs);
            return viewModel;
        }

        public virtual IMvxViewModel<TParameter> Reload<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle? parameterValues, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null)
        {
            RunViewModelLifecycle(viewModel, param, parameterValues, savedState, navigationArgs);
            return viewModel;
        }

        protected virtual void RunViewModelLifecycle(IMvxViewModel viewModel, IMvxBundle? parameterValues, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs)
        {
            if (navigationArgs?.Cancel == true)
                return;
            try
            {
                if (savedState != null)
                    viewModel.ReloadState(savedState);
                viewModel.Prepare();
                if (navigationArgs?.Cancel == true)
                    return;
                viewModel.InitializeTask = Initialize(viewModel);
            }
            catch (Exception exception)
            {
                throw exception.MvxWrap("Problem running viewModel lifecycle of type {0}", viewModel.GetType().Name);
            }
        }

        protected virtual void RunViewModelLifecycle<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle? parameterValues, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs)
        {
            if (navigationArgs?.Cancel == true)
                return;
            try
            {
                if (savedState != null)
                    viewModel.ReloadState(savedState);
                viewModel.Prepare();
                viewModel.Prepare(param);
                if (navigationArgs?.Cancel == true)
                    return;
                viewModel.InitializeTask = Initialize(viewModel);
            }
            catch (Exception exception)
            {
                throw exception.MvxWrap("Problem running viewModel lifecycle of type {0}", viewModel.GetType().Name);
            }
        }

        private static Task Initialize(IMvxViewModel viewModel)
        {
            try
            {
                return viewModel.Initialize() ?? Task.CompletedTask;
            }
            catch (Exception exception)
            {
                return Task.FromException(exception);
            }
        }

        private static T Construct<T>(Type viewModelType)
        {
            if (viewModelType == null)
                throw new ArgumentNullException(nameof(viewModelType));
            try
            {
                return (T)Mvx.IoCProvider.IoCConstruct(viewModelType);
            }
            catch (Exception exception)
            {
                throw exception.MvxWrap("Problem creating viewModel of type {0}", viewModelType.Name);
            }
        }
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null);

        IMvxViewModel<TParameter> LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null);

        IMvxViewModel ReloadViewModel(IMvxViewModel viewModel, MvxViewModelRequest request, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null);

        IMvxViewModel<TParameter> ReloadViewModel<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, MvxViewModelRequest request, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null);
    }

    /// <summary>Loads view models for requests through the application's locator.</summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        private readonly IMvxApplication? application;
        private IMvxViewModelLocator? fallbackLocator;

        public MvxViewModelLoader(IMvxApplication? application)
        {
            this.application = application;
        }

        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null)
        {
            if (request is MvxViewModelInstanceRequest { ViewModelInstance: { } instance })
                return ReloadViewModel(instance, request, savedState, navigationArgs);

            return FindLocator(request).Load(request.ViewModelType, new MvxBundle(request.ParameterValues), savedState, navigationArgs);
        }

        public IMvxViewModel<TParameter> LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null)
        {
            if (request is MvxViewModelInstanceRequest { ViewModelInstance: IMvxViewModel<TParameter> instance })
                return ReloadViewModel(instance, param, request, savedState, navigationArgs);

            return FindLocator(request).Load(request.ViewModelType, param, new MvxBundle(request.ParameterValues), savedState, navigationArgs);
        }

        public IMvxViewModel ReloadViewModel(IMvxViewModel viewModel, MvxViewModelRequest request, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null)
            => FindLocator(request).Reload(viewModel, new MvxBundle(request.ParameterValues), savedState, navigationArgs);

        public IMvxViewModel<TParameter> ReloadViewModel<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, MvxViewModelRequest request, IMvxBundle? savedState, IMvxNavigateEventArgs? navigationArgs = null)
            => FindLocator(request).Reload(viewModel, param, new MvxBundle(request.ParameterValues), savedState, navigationArgs);

        private IMvxViewModelLocator FindLocator(MvxViewModelRequest request)
        {
            var app = application;
            if (app == null)
                Mvx.IoCProvider.TryResolve(out app);
            return app?.FindViewModelLocator(request) ?? (fallbackLocator ??= new MvxDefaultViewModelLocator());
        }
    }

    /// <summary>Placeholder the linker hint file constructs; caches nothing.</summary>
    public class MvxChildViewModelCache
    {
    }

    /// <summary>Placeholder the linker hint file constructs; serializes nothing.</summary>
    public class MvxStringDictionaryNavigationSerializer
    {
    }

    public interface IMvxViewModelTypeFinder
    {
        /// <summary>The view model type a view type shows, or null.</summary>
        Type? FindTypeOrNull(Type candidateType);
    }

    /// <summary>Finds the view model type of a view type: its IMvxView&lt;TViewModel&gt; argument, or a generic argument of its
    /// base classes that is a view model; else the lookup of the views container.</summary>
    public class MvxViewModelViewTypeFinder : IMvxViewModelTypeFinder
    {
        private readonly IMvxViewsContainer? viewsContainer;

        /// <param name="viewModelAssemblies">Not needed: the view type itself names its view model type.</param>
        public MvxViewModelViewTypeFinder(IEnumerable<Assembly>? viewModelAssemblies, IMvxViewsContainer? viewsContainer)
        {
            this.viewsContainer = viewsContainer;
        }

        /// <summary>
        /// Only generic arguments and the views container are consulted; MvvmCross also matches by
        /// attribute and by naming convention, pairing a view whose name ends in View with the
        /// same-named view model.
        /// </summary>
        public virtual Type? FindTypeOrNull(Type candidateType)
        {
            if (candidateType == null || candidateType.IsAbstract || !typeof(IMvxView).IsAssignableFrom(candidateType))
                return null;

            var found = ViewModelTypeOf(candidateType);
            if (found != null)
                return found;

            var container = viewsContainer;
            if (container == null)
                Mvx.IoCProvider.TryResolve(out container);
            return container?.GetViewModelTypeOrNull(candidateType);
        }

        internal static Type? ViewModelTypeOf(Type viewType)
        {
            foreach (var implemented in viewType.GetInterfaces())
            {
                if (implemented.IsGenericType && implemented.GetGenericTypeDefinition() == typeof(IMvxView<>))
                {
                    var argument = implemented.GetGenericArguments()[0];
                    if (!argument.IsGenericParameter && typeof(IMvxViewModel).IsAssignableFrom(argument) && argument != typeof(IMvxViewModel))
                        return argument;
                }
            }

            for (var type = viewType; type != null && type != typeof(object); type = type.BaseType)
            {
                if (!type.IsGenericType)
                    continue;
                foreach (var argument in type.GetGenericArguments())
                {
                    if (!argument.IsGenericParameter && typeof(IMvxViewModel).IsAssignableFrom(argument) && !argument.IsInterface)
                        return argument;
                }
            }
            return null;
        }
    }

    /// <summary>Builds the view-model-type to view-type table from the views found in assemblies.</summary>
    public class MvxViewModelViewLookupBuilder
    {
        public virtual IDictionary<Type, Type> Build(IEnumerable<Assembly> sourceAssemblies)
        {
            var result = new Dictionary<Type, Type>();
            foreach (var assembly in sourceAssemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException exception)
                {
                    types = exception.Types.Where(t => t != null).ToArray()!;
                }

                foreach (var type in types)
                {
                    if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters || !typeof(IMvxView).IsAssignableFrom(type))
                        continue;
                    var viewModelType = MvxViewModelViewTypeFinder.ViewModelTypeOf(type);
                    // A second view for the same view model is skipped here, while MvvmCross
                    // reports duplicate views as an error.
                    if (viewModelType != null && !result.ContainsKey(viewModelType))
                        result[viewModelType] = type;
                }
            }
            return result;
        }
    }
}
