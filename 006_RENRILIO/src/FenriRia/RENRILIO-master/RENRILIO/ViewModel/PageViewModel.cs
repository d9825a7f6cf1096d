/*
 * Base view model for pages: it resolves platform services from the static container, exposes
 * connectivity and loading state, and wraps initialize, refresh, reload and close in safe async
 * commands. Loading state follows InitializeCommand, because changes to its IsExecuting drive
 * ViewModelState, which in turn raises IsLoading. Reload runs Refresh, and Refresh reruns
 * InitializeCommand only while online. Reconnecting, leaving a poor connection, and returning to
 * the foreground on a later calendar day start those commands. Event subscriptions made in the
 * constructor are held in Disposables and released when the view finishes.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Threading.Tasks;
using RENRILIO.Application;
using RENRILIO.Commands;
using RENRILIO.EventArgs;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.IoC.Abstract;
using RENRILIO.Localization.Facades;
using RENRILIO.MVVM.Navigation.Managers;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using RENRILIO.ViewModel.Abstract;
using MvvmCross.ViewModels;
using System.Reactive.Disposables;
using RENRILIO.Messengers;
using RENRILIO.Localization.ViewModels;

namespace RENRILIO.ViewModel
{
    public abstract class PageViewModel : MvxViewModel, IResourceOwner, IViewModel, ICompositeDisposablesOwner
    {
        public ResourceManager ResourceManager => LocalizationFacade.ResourceManager;

        /// <summary>
        /// Read from the service on every access, with no cached copy; OnInternetConnectionChanged
        /// raises PropertyChanged for it so bindings read it again.
        /// </summary>
        public bool IsInternetConnected => ConnectivityService.IsInternetConnected;

        public bool IsPoorInternetConnection => ConnectivityService.IsPoorInternetConnection;

        public ISafeAsyncCommand InitializeCommand { get; }

        public ISafeAsyncCommand RefreshCommand { get; }

        public ISafeAsyncCommand ReloadCommand { get; }

        public ISafeAsyncCommand CloseCommand { get; }

        /// <summary>
        /// Derived from ViewModelState, so it has no field of its own; the ViewModelState setter
        /// raises its change notification.
        /// </summary>
        public bool IsLoading => ViewModelState == ViewModelState.Loading;

        public ViewModelState ViewModelState
        {
            get => viewModelState;
            set
            {
                // SetProperty returns false when the value is unchanged, so the trace, the
                // OnViewModelStateChanged hook and the IsLoading notification run only on a real
                // transition.
                if (SetProperty(ref viewModelState, value))
                {
                    RenrilioLogger.Trace(GetType(), ("ViewModelState", ViewModelState.ToString()));
                    OnViewModelStateChanged(viewModelState);
                    RaisePropertyChanged(nameof(IsLoading));
                }
            }
        }

        public CompositeDisposable Disposables { get; }

        /// <summary>
        /// Services come from BaseCompositionRoot.Container, so the container must be set up before
        /// any page view model is built. Services and commands are assigned before the
        /// subscriptions below because those subscriptions read them.
        /// </summary>
        protected PageViewModel()
        {
            Disposables = new CompositeDisposable();

            BackgroundService = BaseCompositionRoot.Container.Resolve<IBackgroundService>();
            ConnectivityService = BaseCompositionRoot.Container.Resolve<IConnectivityService>();
            NavigationManager = BaseCompositionRoot.Container.Resolve<INavigationManager>();
            LocalizationFacade = BaseCompositionRoot.Container.Resolve<ILocalizationFacade>();
            Messenger = BaseCompositionRoot.Container.Resolve<IMessenger>();

            InitializeCommand = new SafeAsyncCommand(InitializeAsync);
            RefreshCommand = new SafeAsyncCommand(RefreshAsync);
            ReloadCommand = new SafeAsyncCommand(ReloadAsync);
            CloseCommand = new SafeAsyncCommand(CloseAsync);

            // Each subscription is given matching add and remove lambdas and is registered with
            // Disposables, so disposing Disposables ends all five subscriptions.
            BackgroundService
                .SubscribeToEvent(WillEnterForeground, (service, handler) => service.WillEnterForeground += handler, (service, handler) => service.WillEnterForeground -= handler)
                .DisposeWith(Disposables);
            BackgroundService
                .SubscribeToEvent(DidEnterBackground, (manager, handler) => manager.DidEnterBackground += handler, (manager, handler) => manager.DidEnterBackground -= handler)
                .DisposeWith(Disposables);
            ConnectivityService
                .SubscribeToEvent<IConnectivityService, InternetConnectionChangedEventArgs>(OnInternetConnectionChanged, (service, handler) => service.InternetConnectionChanged += handler, (service, handler) => service.InternetConnectionChanged -= handler)
                .DisposeWith(Disposables);
            ConnectivityService
                .SubscribeToEvent<IConnectivityService, bool>(OnPoorInternetConnectionChanged, (service, handler) => service.PoorInternetConnectionChanged += handler, (service, handler) => service.PoorInternetConnectionChanged -= handler)
                .DisposeWith(Disposables);
            // Listening to the command's PropertyChanged is what moves ViewModelState between
            // Loading and Loaded.
            InitializeCommand
                .SubscribeToEvent<ISafeAsyncCommand, PropertyChangedEventArgs, PropertyChangedEventHandler>(OnInitializeCommandPropertyChanged, (service, handler) => service.PropertyChanged += handler, (service, handler) => service.PropertyChanged -= handler)
                .DisposeWith(Disposables);
        }

        /// <summary>
        /// Sealed, so derived classes put their work in InitializeAsync instead. The command is
        /// started on the thread pool and not awaited. MvvmCross therefore sees initialization
        /// finish at once, while loading continues and is reported through ViewModelState.
        /// </summary>
        public sealed override async Task Initialize()
        {
            Task.Run(async () => await InitializeCommand.ExecuteAsync(false));
        }

        protected virtual Task InitializeAsync()
        {
            RenrilioLogger.Trace(GetType());

            return Task.CompletedTask;
        }

        /// <summary>
        /// Goes through InitializeCommand instead of calling InitializeAsync directly, so a refresh
        /// also switches ViewModelState to Loading and back. When offline, it only logs a warning
        /// and leaves the current data unchanged.
        /// </summary>
        protected virtual async Task RefreshAsync()
        {
            RenrilioLogger.Trace(GetType());

            if (ConnectivityService.IsInternetConnected)
                await Task.Run(async () => await InitializeCommand.ExecuteAsync(false));
            else
                RenrilioLogger.Warn<PageViewModel>("Refresh can't be executed if device is not connected to internet.");
        }

        /// <summary>
        /// Runs through RefreshCommand, so the connectivity check in RefreshAsync applies to
        /// reloads as well.
        /// </summary>
        protected virtual async Task ReloadAsync()
        {
            RenrilioLogger.Trace(GetType());

            await RefreshCommand.ExecuteAsync(false);
        }

        protected virtual void OnInternetConnectionChanged(object sender, InternetConnectionChangedEventArgs eventArgs)
        {
            // PropertyChanged is raised before the null check, so bindings update even when the
            // arguments are missing. With null arguments the exception is thrown and handled, and
            // no refresh starts.
            RenrilioLogger.Trace(GetType(), ("eventArgs", eventArgs?.ToString()));
            RaisePropertyChanged(nameof(IsInternetConnected));

            if (eventArgs == null)
            {
                new ShouldNotBeNullException(nameof(eventArgs)).ThrowThenHandle<PageViewModel>();
                return;
            }

            // Only a change to connected starts a refresh; the command's task is not awaited, so
            // this handler returns immediately.
            if (eventArgs.IsInternetConnected)
                RefreshCommand.ExecuteAsync(false);
        }

        protected virtual void OnPoorInternetConnectionChanged(object sender, bool isPoorInternetConnection)
        {
            RenrilioLogger.Trace(GetType(), ("isPoorInternetConnection", isPoorInternetConnection.ToString()));
            RaisePropertyChanged(nameof(IsPoorInternetConnection));

            // Fires when the connection stops being poor; RefreshAsync still skips the work if the
            // device is offline.
            if (!isPoorInternetConnection)
                RefreshCommand.ExecuteAsync(false);
        }

        /// <summary>
        /// Disposal happens only when the view is finishing; a destroy with viewFinishing false
        /// keeps the subscriptions alive on this same instance.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            RenrilioLogger.Trace(GetType());

            base.ViewDestroy(viewFinishing);

            if (viewFinishing)
                Dispose();
        }

        protected virtual void OnInitializeCommandPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RenrilioLogger.Trace(GetType(), ("PropertyName", eventArgs?.PropertyName));

            // Only IsExecuting matters: true gives Loading and false gives Loaded, while other
            // property names and null arguments leave the state alone.
            switch (eventArgs?.PropertyName)
            {
                case nameof(InitializeCommand.IsExecuting):
                    ViewModelState = InitializeCommand.IsExecuting ? ViewModelState.Loading : ViewModelState.Loaded;
                    break;
            }
        }

        protected virtual void OnViewModelStateChanged(ViewModelState newViewModelState)
        {
        }

        protected virtual void DidEnterBackground(object sender, System.EventArgs e)
        {
            RenrilioLogger.Trace(GetType());
        }

        protected virtual void WillEnterForeground(object sender, System.EventArgs e)
        {
            RenrilioLogger.Trace(GetType());

            // Without a recorded background timestamp there is nothing to compare, so nothing is
            // reloaded.
            if (!BackgroundService.DidEnterBackgroundTimestamp.HasValue)
                return;

            // Compares against today's local midnight. Backgrounded yesterday at 23:00 and resumed
            // today at 08:00 reloads; backgrounded today at 07:00 and resumed at 20:00 does not,
            // however long the gap.
            if (BackgroundService.DidEnterBackgroundTimestamp.Value < DateTimeOffset.Now.Date)
                ReloadCommand.ExecuteAsync(false).ConfigureAwait(false);
        }

        protected virtual async Task CloseAsync()
        {
            await NavigationManager.CloseAsync(this);
        }

        /// <summary>
        /// isDisposed makes repeated calls no-ops, so ViewDestroy and an explicit Dispose can both
        /// run; Disposables is disposed only on the disposing path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            if (disposing)
            {
                Disposables.Dispose();
            }

            isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private ViewModelState viewModelState;

        private bool isDisposed;

        /// <summary>
        /// Resolved once in the constructor and shared with derived view models.
        /// </summary>
        protected readonly IMessenger Messenger;
        protected readonly ILocalizationFacade LocalizationFacade;
        protected readonly IBackgroundService BackgroundService;
        protected readonly IConnectivityService ConnectivityService;
        protected readonly INavigationManager NavigationManager;
    }
}
