/*
 * Wraps the MvvmCross navigation service so that each forward navigation and each close is first
 * reported to the navigation info provider. It also lets callers await the result of view models
 * that produce one. For those, the view model instance is obtained first, and the call awaits its
 * presentation and then its CloseCompletionSource. CloseAsync with a result completes that source,
 * and the plain CloseAsync cancels it. The constructor hooks all Will and Did navigation events to
 * keep IsNavigating and its change event in step with the service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RENRILIO.Extensions;
using RENRILIO.MVVM.Navigation.Providers;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;
using MvvmCross.Base;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;

namespace RENRILIO.MVVM.Navigation.Managers
{
    public class NavigationManager : INavigationManager
    {
        private readonly IMvxNavigationService navigationService;
        private readonly INavigationInfoProvider navigationInfoProvider;
        /// <summary>
        /// Builds result-producing view models up front so their CloseCompletionSource can be
        /// reached after navigation starts.
        /// </summary>
        private readonly IMvxViewModelLoader mvxViewModelLoader;

        public NavigationManager(
            IMvxNavigationService navigationService,
            INavigationInfoProvider navigationInfoProvider,
            IMvxViewModelLoader mvxViewModelLoader)
        {
            this.navigationService = navigationService;
            this.navigationInfoProvider = navigationInfoProvider;
            this.mvxViewModelLoader = mvxViewModelLoader;

            // The handlers take object parameters, so one method fits every event args type; each
            // Will event sets the flag to true and each Did event clears it.
            this.navigationService.WillNavigate += OnBeforeNavigation;
            this.navigationService.WillClose += OnBeforeNavigation;
            this.navigationService.WillChangePresentation += OnBeforeNavigation;

            this.navigationService.DidNavigate += OnAfterNavigation;
            this.navigationService.DidClose += OnAfterNavigation;
            this.navigationService.DidChangePresentation += OnAfterNavigation;
        }

        /// <summary>
        /// Raised on every flip with the new value, even when the value does not change; for
        /// example, it fires true twice if WillNavigate and WillChangePresentation both fire before
        /// a Did event.
        /// </summary>
        public event EventHandler<bool> IsNavigatingChanged;
        public bool IsNavigating { get; private set; }

        public Task<bool> NavigateAsync<TViewModel>() where TViewModel : IViewModel
        {
            // Tracking comes before the navigation call, so a move is recorded even if navigation
            // then returns false or throws.
            this.navigationInfoProvider.TrackNavigationForward<TViewModel>(null);
            return this.navigationService.Navigate<TViewModel>();
        }

        public async Task<TResult> NavigateAsync<TViewModel, TResult>() where TViewModel : IViewModelWithResult<TResult>
        {
            this.navigationInfoProvider.TrackNavigationForward<TViewModel>(null);

            var request = new MvxViewModelInstanceRequest(typeof(TViewModel));
            // The cast yields null when the loaded instance does not implement the result
            // interface, which leads to the exception below.
            var viewModel = this.mvxViewModelLoader.LoadViewModel(request, null, null) as IViewModelWithResult<TResult>;
            if (viewModel is null)
            {
                throw new ArgumentNullException("View model can not be null");
            }

            // The bool outcome of presentation is ignored; the next await then stays pending until
            // the completion source is completed or cancelled, for example by a CloseAsync method.
            await this.navigationService.Navigate(viewModel);
            return await this.TryExecuteWithRetriveResultAsync(viewModel.CloseCompletionSource);
        }

        public Task<bool> NavigateAsync<TViewModel, TParameter>(TParameter parameter) where TViewModel : IViewModel<TParameter>
        {
            this.navigationInfoProvider.TrackNavigationForward<TViewModel>(parameter);
            return this.navigationService.Navigate<TViewModel, TParameter>(parameter);
        }

        public Task<TResult> NavigateAsync<TViewModel, TParameter, TResult>(TParameter parameter) where TViewModel : IViewModel<TParameter, TResult>
        {
            // Delegates with a null presentation bundle to the overload below.
            return this.NavigateAsync<TViewModel, TParameter, TResult>(parameter, null);
        }

        /// <summary>
        /// A call with only a parameter binds to the overload above, since C# prefers the candidate
        /// that needs no default arguments.
        /// </summary>
        public Task<bool> NavigateAsync<TViewModel, TParameter>(TParameter parameter, IMvxBundle presentationBundle = null) where TViewModel : IViewModel<TParameter>
        {
            this.navigationInfoProvider.TrackNavigationForward<TViewModel>(parameter);
            return this.navigationService.Navigate<TViewModel, TParameter>(parameter, presentationBundle);
        }

        public async Task<TResult> NavigateAsync<TViewModel, TParameter, TResult>(TParameter parameter, IMvxBundle presentationBundle = null) where TViewModel : IViewModel<TParameter, TResult>
        {
            this.navigationInfoProvider.TrackNavigationForward<TViewModel>(parameter);

            var request = new MvxViewModelInstanceRequest(typeof(TViewModel));
            // Unlike the parameterless result overload, this one hands the parameter to the loader
            // as well as to the navigation call.
            var viewModel = this.mvxViewModelLoader.LoadViewModel<TParameter>(request, parameter, null, null) as IViewModel<TParameter, TResult>;
            if (viewModel is null)
            {
                throw new ArgumentNullException("View model can not be null");
            }

            await this.navigationService.Navigate(viewModel, parameter, presentationBundle);
            return await this.TryExecuteWithRetriveResultAsync(viewModel.CloseCompletionSource);
        }

        public Task NavigateAsync<TParameter>(
            Type viewModelType,
            TParameter parameter)
        {
            this.navigationInfoProvider.TrackNavigationForward(viewModelType, parameter);
            // The type-based overloads return a plain Task, so their signature gives the caller no
            // success flag.
            return navigationService.Navigate<TParameter>(viewModelType, parameter);
        }

        public Task NavigateAsync(Type viewModelType)
        {
            this.navigationInfoProvider.TrackNavigationForward(viewModelType, null);
            return navigationService.Navigate(viewModelType);
        }

        public Task<bool> NavigateAsync<TViewModel>(
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = default)
            where TViewModel : IViewModel
        {
            // Here the presentation bundle is what gets recorded as the navigation parameter.
            this.navigationInfoProvider.TrackNavigationForward<TViewModel>(presentationBundle);
            return navigationService.Navigate<TViewModel>(presentationBundle, cancellationToken);
        }

        public Task<bool> NavigateAsync(
            IViewModel viewModel,
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = default)
        {
            // Calling GetType on a null view model throws before anything is tracked or navigated.
            this.navigationInfoProvider.TrackNavigationForward(viewModel.GetType(), presentationBundle);
            return navigationService.Navigate(viewModel, presentationBundle, cancellationToken);
        }

        public Task<bool> NavigateAsync<TParameter>(
            IViewModel<TParameter> viewModel,
            TParameter param,
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = default)
        {
            this.navigationInfoProvider.TrackNavigationForward(viewModel.GetType(), param);
            return navigationService.Navigate(viewModel, param, presentationBundle, cancellationToken);
        }

        public async Task<TResult> NavigateAsync<TResult>(
            IViewModelWithResult<TResult> viewModel,
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = default)
        {
            var viewModelType = viewModel.GetType();
            this.navigationInfoProvider.TrackNavigationForward(viewModelType, presentationBundle);
            await this.navigationService.Navigate(viewModel, presentationBundle, cancellationToken);

            // Follows the same result flow as the type-based result overloads, but with an
            // instance the caller created.
            return await this.TryExecuteWithRetriveResultAsync(viewModel.CloseCompletionSource);
        }

        public async Task<TResult> NavigateAsync<TParameter, TResult>(
            IViewModel<TParameter, TResult> viewModel,
            TParameter param,
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = default)
        {
            // Records the presentation bundle as the tracked value; param goes only to the
            // navigation service.
            this.navigationInfoProvider.TrackNavigationForward(viewModel.GetType(), presentationBundle);

            await this.navigationService.Navigate(viewModel, param, presentationBundle, cancellationToken);
            return await this.TryExecuteWithRetriveResultAsync(viewModel.CloseCompletionSource);
        }

        public Task<bool> CloseAsync(IViewModel viewModel)
        {
            // A close without a result is recorded with a null value.
            this.navigationInfoProvider.TrackNavigationBackward(viewModel.GetType(), null);

            // Checked at runtime because TResult is unknown here; dynamic reaches
            // CloseCompletionSource without it, and cancelling it makes an awaiting NavigateAsync
            // return default.
            if (viewModel.CheckIsGenericInterfaceDefinition(typeof(IViewModelWithResult<>)))
            {
                dynamic viewModelWithCompletionSource = viewModel;
                // TrySetCanceled does nothing if the source has already finished, so a result set
                // earlier is kept.
                viewModelWithCompletionSource.CloseCompletionSource.TrySetCanceled();
            }

            return this.navigationService.Close(viewModel);
        }

        public Task<bool> CanNavigateAsync(Type viewModelType)
        {
            // The CanNavigate pass-throughs are not tracked.
            return this.navigationService.CanNavigate(viewModelType);
        }

        public Task<bool> CanNavigateAsync<TViewModel>() where TViewModel : IViewModel
        {
            return this.navigationService.CanNavigate<TViewModel>();
        }

        public async Task<bool> CloseAsync<TResult>(
            IViewModelWithResult<TResult> viewModel,
            TResult result)
        {
            this.navigationInfoProvider.TrackNavigationBackward(viewModel.GetType(), result);

            // The result is set before the view closes, so the awaiting caller resumes with it; if
            // the source has already completed, TrySetResult leaves it unchanged and the first
            // outcome stands.
            viewModel.CloseCompletionSource.TrySetResult(result);
            return await this.navigationService.Close(viewModel);
        }

        public Task<bool> ChangePresentationAsync(MvxPresentationHint hint, CancellationToken cancellationToken = default)
        {
            return this.navigationService.ChangePresentation(hint, cancellationToken);
        }

        /// <summary>
        /// Swallows cancellation and any fault from the completion source and returns default
        /// instead, for example null for a reference result or 0 for int; it is virtual so
        /// subclasses can change this.
        /// </summary>
        protected virtual async Task<TResult> TryExecuteWithRetriveResultAsync<TResult>(
            TaskCompletionSource<TResult> completionSource)
        {
            try
            {
                return await completionSource.Task;
            }
            catch
            {
                return default;
            }
        }

        private void OnBeforeNavigation(object sender, object e)
        {
            IsNavigating = true;
            IsNavigatingChanged?.Invoke(this, IsNavigating);
        }

        private void OnAfterNavigation(object sender, object e)
        {
            IsNavigating = false;
            IsNavigatingChanged?.Invoke(this, IsNavigating);
        }
    }
}
