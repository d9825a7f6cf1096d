/*
 * Navigation contract built on MvvmCross types: a view model is opened by generic type, by Type
 * object or as an existing instance, optionally with a parameter, an IMvxBundle for the presenter
 * and a cancellation token. Overloads for view models with a result return Task<TResult>, the
 * others Task<bool> or a plain Task, and CloseAsync has a form that takes the result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RENRILIO.ViewModel.Abstract;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace RENRILIO.MVVM.Navigation.Managers
{
    public interface INavigationManager
    {
        Task<bool> NavigateAsync<TViewModel>() where TViewModel : IViewModel;

        Task<TResult> NavigateAsync<TViewModel, TResult>() where TViewModel : IViewModelWithResult<TResult>;

        Task<bool> NavigateAsync<TViewModel, TParameter>(TParameter parameter) where TViewModel : IViewModel<TParameter>;

        Task<TResult> NavigateAsync<TViewModel, TParameter, TResult>(TParameter parameter) where TViewModel : IViewModel<TParameter, TResult>;

        /// <summary>
        /// A call with only the parameter binds to the overload above, because C# prefers the
        /// candidate that fills no optional arguments; the same holds for the result-returning pair
        /// below and for a bare NavigateAsync&lt;TViewModel&gt;().
        /// </summary>
        Task<bool> NavigateAsync<TViewModel, TParameter>(TParameter parameter, IMvxBundle presentationBundle = null) where TViewModel : IViewModel<TParameter>;

        Task<TResult> NavigateAsync<TViewModel, TParameter, TResult>(TParameter parameter, IMvxBundle presentationBundle = null) where TViewModel : IViewModel<TParameter, TResult>;

        /// <summary>
        /// The Type-based overloads return a plain Task, so the caller gets neither a success flag
        /// nor a result.
        /// </summary>
        Task NavigateAsync<TParameter>(
            Type viewModelType,
            TParameter parameter);

        Task NavigateAsync(Type viewModelType);

        Task<bool> NavigateAsync<TViewModel>(
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = default)
            where TViewModel : IViewModel;

        Task<bool> NavigateAsync(
            IViewModel viewModel,
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = default);

        Task<bool> NavigateAsync<TParameter>(
            IViewModel<TParameter> viewModel,
            TParameter param,
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = default);

        Task<TResult> NavigateAsync<TResult>(
            IViewModelWithResult<TResult> viewModel,
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = default);

        Task<TResult> NavigateAsync<TParameter, TResult>(
            IViewModel<TParameter, TResult> viewModel,
            TParameter param,
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = default);

        Task<bool> CloseAsync(IViewModel viewModel);

        Task<bool> CanNavigateAsync(Type viewModelType);

        /// <summary>
        /// The result's type is the view model's TResult, the same type the result-returning
        /// NavigateAsync overloads hand back.
        /// </summary>
        Task<bool> CloseAsync<TResult>(
            IViewModelWithResult<TResult> viewModel,
            TResult result);

        Task<bool> ChangePresentationAsync(MvxPresentationHint hint, CancellationToken cancellationToken = default);
    }
}
