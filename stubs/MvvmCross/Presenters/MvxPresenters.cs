// Stand-in for MvvmCross (MvvmCross.Presenters, .Presenters.Attributes, .Presenters.Hints, MvvmCross.Views): the view
// presenter contract the platform implements, an attribute-driven presenter base, presentation hints, the views
// container (view model type -> view type) and the view dispatcher that hands navigation to the presenter.
using System.Reflection;
using MvvmCross.Base;
using MvvmCross.Exceptions;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters.Attributes
{
    /// <summary>Base of the attributes that tell the presenter how a view is shown.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public abstract class MvxBasePresentationAttribute : Attribute
    {
        public Type? ViewType { get; set; }

        public Type? ViewModelType { get; set; }
    }
}

namespace MvvmCross.Presenters.Hints
{
    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
        {
            ViewModelToClose = viewModelToClose;
        }

        public IMvxViewModel ViewModelToClose { get; }
    }

    /// <summary>Pop the back stack until the view of <see cref="ViewModelToPopTo"/> is on top.</summary>
    public class MvxPopPresentationHint : MvxPresentationHint
    {
        public MvxPopPresentationHint(Type viewModelToPopTo, bool animated = true)
        {
            ViewModelToPopTo = viewModelToPopTo;
            Animated = animated;
        }

        public Type ViewModelToPopTo { get; }

        public bool Animated { get; }
    }

    public class MvxPopToRootPresentationHint : MvxPresentationHint
    {
        public MvxPopToRootPresentationHint(bool animated = true)
        {
            Animated = animated;
        }

        public bool Animated { get; }
    }
}

namespace MvvmCross.Presenters
{
    /// <summary>Shows and closes views for view models; implemented by the platform.</summary>
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);

        Task<bool> ChangePresentation(MvxPresentationHint hint);

        Task<bool> Close(IMvxViewModel viewModel);

        void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> action) where THint : MvxPresentationHint;
    }

    /// <summary>Lets a view choose its presentation attribute per request.</summary>
    public interface IMvxOverridePresentationAttribute
    {
        MvxBasePresentationAttribute? PresentationAttribute(MvxViewModelRequest request);
    }

    public class MvxPresentationAttributeAction
    {
        public Func<Type, MvxBasePresentationAttribute, MvxViewModelRequest, Task<bool>>? ShowAction { get; set; }

        public Func<IMvxViewModel, MvxBasePresentationAttribute, Task<bool>>? CloseAction { get; set; }
    }

    /// <summary>Presenter base: presentation hints go to the handlers added for their type.</summary>
    public abstract class MvxViewPresenter : IMvxViewPresenter
    {
        private readonly Dictionary<Type, Func<MvxPresentationHint, Task<bool>>> hintHandlers = new();

        public void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> action) where THint : MvxPresentationHint
            => hintHandlers[typeof(THint)] = hint => action((THint)hint);

        public abstract Task<bool> Show(MvxViewModelRequest request);

        public abstract Task<bool> Close(IMvxViewModel viewModel);

        public virtual async Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is MvxClosePresentationHint close)
                return await Close(close.ViewModelToClose).ConfigureAwait(false);

            // Looks up a handler for the hint's own type and then for each of its base types, so a
            // handler added for a base hint type also handles derived hints. MvvmCross looks a
            // handler up by the hint's exact type only.
            for (var type = hint.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (hintHandlers.TryGetValue(type, out var handler))
                    return await handler(hint).ConfigureAwait(false);
            }
            return false;
        }
    }

    /// <summary>Presenter base that picks, per request, the presentation attribute of the view type and runs the show/close
    /// actions registered for that attribute type.</summary>
    public abstract class MvxAttributeViewPresenter : MvxViewPresenter
    {
        private IDictionary<Type, MvxPresentationAttributeAction>? attributeTypesToActionsDictionary;
        private IMvxViewModelTypeFinder? viewModelTypeFinder;
        private MvvmCross.Views.IMvxViewsContainer? viewsContainer;

        public virtual IMvxViewModelTypeFinder? ViewModelTypeFinder
        {
            get
            {
                if (viewModelTypeFinder == null)
                    Mvx.IoCProvider.TryResolve(out viewModelTypeFinder);
                return viewModelTypeFinder ??= new MvxViewModelViewTypeFinder(null, ViewsContainer);
            }
            set => viewModelTypeFinder = value;
        }

        public virtual MvvmCross.Views.IMvxViewsContainer? ViewsContainer
        {
            get
            {
                if (viewsContainer == null)
                    Mvx.IoCProvider.TryResolve(out viewsContainer);
                return viewsContainer;
            }
            set => viewsContainer = value;
        }

        public IDictionary<Type, MvxPresentationAttributeAction> AttributeTypesToActionsDictionary
        {
            get
            {
                if (attributeTypesToActionsDictionary == null)
                {
                    attributeTypesToActionsDictionary = new Dictionary<Type, MvxPresentationAttributeAction>();
                    RegisterAttributeTypes();
                }
                return attributeTypesToActionsDictionary;
            }
        }

        public abstract void RegisterAttributeTypes();

        public abstract MvxBasePresentationAttribute CreatePresentationAttribute(Type? viewModelType, Type viewType);

        public virtual MvxBasePresentationAttribute? GetOverridePresentationAttribute(MvxViewModelRequest request, Type viewType)
        {
            if (viewType == null || !typeof(IMvxOverridePresentationAttribute).IsAssignableFrom(viewType))
                return null;
            // This stub returns no override for a view type that has no parameterless constructor.
            // For any other view type, it runs that constructor. MvvmCross instead creates the
            // view as an uninitialized object, without running a constructor.
            if (viewType.GetConstructor(Type.EmptyTypes) == null)
                return null;
            var view = (IMvxOverridePresentationAttribute)Activator.CreateInstance(viewType)!;
            var attribute = view.PresentationAttribute(request);
            if (attribute != null)
            {
                attribute.ViewType ??= viewType;
                attribute.ViewModelType ??= request.ViewModelType;
            }
            return attribute;
        }

        public virtual MvxBasePresentationAttribute? GetPresentationAttribute(MvxViewModelRequest request)
        {
            var viewType = ViewsContainer?.GetViewType(request.ViewModelType)
                           ?? throw new MvxException("No view registered for {0}", request.ViewModelType?.Name);

            var overridden = GetOverridePresentationAttribute(request, viewType);
            if (overridden != null)
                return overridden;

            var attribute = viewType.GetCustomAttributes<MvxBasePresentationAttribute>(true).FirstOrDefault()
                            ?? CreatePresentationAttribute(request.ViewModelType, viewType);
            attribute.ViewType ??= viewType;
            attribute.ViewModelType ??= request.ViewModelType;
            return attribute;
        }

        public override Task<bool> Show(MvxViewModelRequest request)
        {
            var attribute = GetPresentationAttribute(request) ?? throw new MvxException("No presentation attribute for {0}", request.ViewModelType.Name);
            var action = GetPresentationAttributeAction(attribute);
            return action.ShowAction!(attribute.ViewType!, attribute, request);
        }

        public override Task<bool> Close(IMvxViewModel viewModel)
        {
            var request = new MvxViewModelInstanceRequest(viewModel);
            var attribute = GetPresentationAttribute(request) ?? throw new MvxException("No presentation attribute for {0}", viewModel.GetType().Name);
            var action = GetPresentationAttributeAction(attribute);
            return action.CloseAction!(viewModel, attribute);
        }

        protected virtual MvxPresentationAttributeAction GetPresentationAttributeAction(MvxBasePresentationAttribute found)
        {
            for (var type = found.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (AttributeTypesToActionsDictionary.TryGetValue(type, out var action))
                    return action;
            }
            throw new MvxException("No action registered for presentation attribute {0}", found.GetType().Name);
        }
    }
}

namespace MvvmCross.Views
{
    /// <summary>A view showing a view model.</summary>
    public interface IMvxView
    {
        IMvxViewModel? ViewModel { get; set; }
    }

    public interface IMvxView<TViewModel> : IMvxView
    {
        new TViewModel ViewModel { get; set; }
    }

    /// <summary>Which view type shows which view model type.</summary>
    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);

        void AddAll(IDictionary<Type, Type> viewModelViewLookup);

        Type GetViewType(Type? viewModelType);

        Type? GetViewModelTypeOrNull(Type viewType);
    }

    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> bindingMap = new();

        public void Add(Type viewModelType, Type viewType)
        {
            lock (bindingMap)
                bindingMap[viewModelType] = viewType;
        }

        public void AddAll(IDictionary<Type, Type> viewModelViewLookup)
        {
            foreach (var pair in viewModelViewLookup)
                Add(pair.Key, pair.Value);
        }

        public virtual Type GetViewType(Type? viewModelType)
        {
            if (viewModelType == null)
                throw new MvxException("Cannot find a view for a null view model type");
            lock (bindingMap)
            {
                // Checks the view model type and then each of its base types, so a view added for
                // a base view model also serves derived ones. MvvmCross looks up the exact type
                // and then asks its secondary view finders before failing.
                for (var type = viewModelType; type != null && type != typeof(object); type = type.BaseType)
                {
                    if (bindingMap.TryGetValue(type, out var viewType))
                        return viewType;
                }
            }
            throw new MvxException("View not found for {0}", viewModelType.FullName);
        }

        public Type? GetViewModelTypeOrNull(Type viewType)
        {
            lock (bindingMap)
                return bindingMap.FirstOrDefault(pair => pair.Value == viewType).Key;
        }
    }

    /// <summary>Shows view models and changes presentation on the UI thread.</summary>
    public interface IMvxViewDispatcher : IMvxMainThreadAsyncDispatcher
    {
        Task<bool> ShowViewModel(MvxViewModelRequest request);

        Task<bool> ChangePresentation(MvxPresentationHint hint);
    }

    /// <summary>Hands requests and hints to the presenter, on the UI thread of <paramref name="mainThreadDispatcher"/>.</summary>
    public class MvxViewDispatcher : IMvxViewDispatcher
    {
        private readonly IMvxMainThreadAsyncDispatcher mainThreadDispatcher;

        public MvxViewDispatcher(IMvxViewPresenter presenter, IMvxMainThreadAsyncDispatcher? mainThreadDispatcher = null)
        {
            Presenter = presenter;
            this.mainThreadDispatcher = mainThreadDispatcher ?? new MvxInlineMainThreadDispatcher();
        }

        public IMvxViewPresenter Presenter { get; }

        public bool IsOnMainThread => mainThreadDispatcher.IsOnMainThread;

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true) => mainThreadDispatcher.ExecuteOnMainThreadAsync(action, maskExceptions);

        public Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true) => mainThreadDispatcher.ExecuteOnMainThreadAsync(action, maskExceptions);

        public Task<bool> ShowViewModel(MvxViewModelRequest request) => OnMainThread(() => Presenter.Show(request));

        public Task<bool> ChangePresentation(MvxPresentationHint hint)
            => OnMainThread(() => hint is MvxClosePresentationHint close ? Presenter.Close(close.ViewModelToClose) : Presenter.ChangePresentation(hint));

        private async Task<bool> OnMainThread(Func<Task<bool>> action)
        {
            if (IsOnMainThread)
                return await action().ConfigureAwait(false);

            var result = false;
            await mainThreadDispatcher.ExecuteOnMainThreadAsync(async () => result = await action().ConfigureAwait(false), false).ConfigureAwait(false);
            return result;
        }
    }
}
