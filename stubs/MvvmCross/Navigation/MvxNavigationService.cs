// Stand-in for MvvmCross (MvvmCross.Navigation, MvvmCross.Navigation.EventArguments): navigation between view models.
// It loads the view model (IoC + lifecycle), hands the request to the view dispatcher / presenter and raises the
// Will/Did events; Navigate with a result completes when the view model is closed with a result.
using MvvmCross.IoC;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Navigation.EventArguments
{
    public enum NavigationMode
    {
        None,
        Show,
        Close,
    }

    public interface IMvxNavigateEventArgs
    {
        IMvxViewModel ViewModel { get; }

        NavigationMode Mode { get; }

        bool Cancel { get; set; }

        CancellationToken CancellationToken { get; }
    }

    public class MvxNavigateEventArgs : EventArgs, IMvxNavigateEventArgs
    {
        public MvxNavigateEventArgs(IMvxViewModel viewModel, NavigationMode mode, CancellationToken cancellationToken = default)
        {
            ViewModel = viewModel;
            Mode = mode;
            CancellationToken = cancellationToken;
        }

        public IMvxViewModel ViewModel { get; }

        public NavigationMode Mode { get; }

        public bool Cancel { get; set; }

        public CancellationToken CancellationToken { get; }
    }

    public class ChangePresentationEventArgs : EventArgs
    {
        public ChangePresentationEventArgs(MvxPresentationHint hint, CancellationToken cancellationToken = default)
        {
            Hint = hint;
            CancellationToken = cancellationToken;
        }

        public MvxPresentationHint Hint { get; }

        public bool? Result { get; set; }

        public bool Cancel { get; set; }

        public CancellationToken CancellationToken { get; }
    }
}

namespace MvvmCross.ViewModels
{
    /// <summary>A view model that gives a result back to whoever navigated to it.</summary>
    public interface IMvxViewModelResult<TResult> : IMvxViewModel
    {
        TaskCompletionSource<object?>? CloseCompletionSource { get; set; }
    }

    public interface IMvxViewModel<in TParameter, TResult> : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult>
    {
    }

}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        event EventHandler<IMvxNavigateEventArgs>? WillNavigate;
        event EventHandler<IMvxNavigateEventArgs>? DidNavigate;
        event EventHandler<IMvxNavigateEventArgs>? WillClose;
        event EventHandler<IMvxNavigateEventArgs>? DidClose;
        event EventHandler<ChangePresentationEventArgs>? WillChangePresentation;
        event EventHandler<ChangePresentationEventArgs>? DidChangePresentation;

        Task<bool> Navigate<TViewModel>(IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel;

        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>;

        Task<TResult?> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>;

        Task<bool> Navigate(Type viewModelType, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default);

        Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default);

        Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default);

        Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default);

        Task<bool> CanNavigate(string path);

        Task<bool> CanNavigate<TViewModel>() where TViewModel : IMvxViewModel;

        Task<bool> CanNavigate(Type viewModelType);

        Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default);

        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult? result, CancellationToken cancellationToken = default);

        Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        private IMvxViewModelLoader? viewModelLoader;
        private IMvxViewDispatcher? viewDispatcher;

        public MvxNavigationService(IMvxViewModelLoader? viewModelLoader, IMvxViewDispatcher? viewDispatcher, IMvxIoCProvider? iocProvider)
        {
            this.viewModelLoader = viewModelLoader;
            this.viewDispatcher = viewDispatcher;
            IocProvider = iocProvider;
        }

        public event EventHandler<IMvxNavigateEventArgs>? WillNavigate;
        public event EventHandler<IMvxNavigateEventArgs>? DidNavigate;
        public event EventHandler<IMvxNavigateEventArgs>? WillClose;
        public event EventHandler<IMvxNavigateEventArgs>? DidClose;
        public event EventHandler<ChangePresentationEventArgs>? WillChangePresentation;
        public event EventHandler<ChangePresentationEventArgs>? DidChangePresentation;

        protected IMvxIoCProvider? IocProvider { get; }

        protected IMvxViewModelLoader ViewModelLoader
            => viewModelLoader ??= (IocProvider ?? Mvx.IoCProvider).Resolve<IMvxViewModelLoader>();

        protected IMvxViewDispatcher ViewDispatcher
            => viewDispatcher ??= (IocProvider ?? Mvx.IoCProvider).Resolve<IMvxViewDispatcher>();

        public virtual Task<bool> Navigate<TViewModel>(IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel
            => Navigate(typeof(TViewModel), presentationBundle, cancellationToken);

        public virtual Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
            => Navigate(typeof(TViewModel), param, presentationBundle, cancellationToken);

        public virtual async Task<TResult?> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var request = new MvxViewModelInstanceRequest(typeof(TViewModel));
            var completion = new TaskCompletionSource<object?>();
            var viewModel = (IMvxViewModel<TParameter, TResult>)ViewModelLoader.LoadViewModel(request, param, null);
            viewModel.CloseCompletionSource = completion;
            request.ViewModelInstance = viewModel;

            if (!await ShowAsync(request, viewModel, presentationBundle, cancellationToken).ConfigureAwait(false))
                return default;
            try
            {
                using (cancellationToken.Register(() => completion.TrySetCanceled()))
                    return (TResult?)await completion.Task.ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                return default;
            }
        }

        public virtual async Task<bool> Navigate(Type viewModelType, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default)
        {
            var request = new MvxViewModelInstanceRequest(viewModelType);
            var viewModel = ViewModelLoader.LoadViewModel(request, null);
            request.ViewModelInstance = viewModel;
            return await ShowAsync(request, viewModel, presentationBundle, cancellationToken).ConfigureAwait(false);
        }

        public virtual async Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default)
        {
            var request = new MvxViewModelInstanceRequest(viewModelType);
            var viewModel = ViewModelLoader.LoadViewModel(request, param, null);
            request.ViewModelInstance = viewModel;
            return await ShowAsync(request, viewModel, presentationBundle, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>Shows an existing view model; its lifecycle runs here unless it already ran.</summary>
        public virtual async Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default)
        {
            var request = new MvxViewModelInstanceRequest(viewModel);
            if (viewModel.InitializeTask == null)
                ViewModelLoader.ReloadViewModel(viewModel, request, null);
            return await ShowAsync(request, viewModel, presentationBundle, cancellationToken).ConfigureAwait(false);
        }

        public virtual async Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle? presentationBundle = null, CancellationToken cancellationToken = default)
        {
            var request = new MvxViewModelInstanceRequest(viewModel);
            if (viewModel.InitializeTask == null)
                ViewModelLoader.ReloadViewModel(viewModel, param, request, null);
            return await ShowAsync(request, viewModel, presentationBundle, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>Navigation by URL routes is not supported: no route is ever known.</summary>
        public virtual Task<bool> CanNavigate(string path) => Task.FromResult(false);

        public virtual Task<bool> CanNavigate<TViewModel>() where TViewModel : IMvxViewModel => CanNavigate(typeof(TViewModel));

        public virtual Task<bool> CanNavigate(Type viewModelType)
            => Task.FromResult(viewModelType != null && typeof(IMvxViewModel).IsAssignableFrom(viewModelType) && !viewModelType.IsAbstract);

        public virtual async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
        {
            var args = new MvxNavigateEventArgs(viewModel, NavigationMode.Close, cancellationToken);
            OnWillClose(this, args);
            if (args.Cancel || cancellationToken.IsCancellationRequested)
                return false;

            var closed = await ViewDispatcher.ChangePresentation(new MvxClosePresentationHint(viewModel)).ConfigureAwait(false);
            OnDidClose(this, args);
            return closed;
        }

        public virtual async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult? result, CancellationToken cancellationToken = default)
        {
            var completion = viewModel.CloseCompletionSource;
            var closed = await Close((IMvxViewModel)viewModel, cancellationToken).ConfigureAwait(false);
            if (closed)
                completion?.TrySetResult(result);
            return closed;
        }

        public virtual async Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default)
        {
            var args = new ChangePresentationEventArgs(hint, cancellationToken);
            OnWillChangePresentation(this, args);
            if (args.Cancel || cancellationToken.IsCancellationRequested)
                return false;

            args.Result = await ViewDispatcher.ChangePresentation(hint).ConfigureAwait(false);
            OnDidChangePresentation(this, args);
            return args.Result == true;
        }

        protected virtual async Task<bool> ShowAsync(MvxViewModelRequest request, IMvxViewModel viewModel, IMvxBundle? presentationBundle, CancellationToken cancellationToken)
        {
            if (presentationBundle != null)
            {
                foreach (var pair in presentationBundle.Data)
                    request.PresentationValues[pair.Key] = pair.Value;
            }

            var args = new MvxNavigateEventArgs(viewModel, NavigationMode.Show, cancellationToken);
            OnWillNavigate(this, args);
            if (args.Cancel || cancellationToken.IsCancellationRequested)
                return false;

            var shown = await ViewDispatcher.ShowViewModel(request).ConfigureAwait(false);
            if (!shown)
                return false;

            if (viewModel.InitializeTask != null)
            {
                try
                {
                    await viewModel.InitializeTask.ConfigureAwait(false);
                }
                catch (Exception exception)
                {
                    MvvmCross.Base.MvxTrace.Error("Initialize of {0} failed: {1}", viewModel.GetType().Name, exception);
                }
            }

            OnDidNavigate(this, args);
            return true;
        }

        protected virtual void OnWillNavigate(object sender, IMvxNavigateEventArgs e) => WillNavigate?.Invoke(sender, e);

        protected virtual void OnDidNavigate(object sender, IMvxNavigateEventArgs e) => DidNavigate?.Invoke(sender, e);

        protected virtual void OnWillClose(object sender, IMvxNavigateEventArgs e) => WillClose?.Invoke(sender, e);

        protected virtual void OnDidClose(object sender, IMvxNavigateEventArgs e) => DidClose?.Invoke(sender, e);

        protected virtual void OnWillChangePresentation(object sender, ChangePresentationEventArgs e) => WillChangePresentation?.Invoke(sender, e);

        protected virtual void OnDidChangePresentation(object sender, ChangePresentationEventArgs e) => DidChangePresentation?.Invoke(sender, e);
    }
}
