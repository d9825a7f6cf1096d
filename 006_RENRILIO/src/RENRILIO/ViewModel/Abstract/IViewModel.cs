using MvvmCross.ViewModels;

namespace RENRILIO.ViewModel.Abstract
{
    public interface IViewModel : IMvxViewModel
    {
    }

    public interface IViewModel<TParameter> : IViewModel, IMvxViewModel<TParameter>
    {
    }

    /// <summary>
    /// Takes a TParameter on navigation and gives a TResult through CloseCompletionSource.
    /// </summary>
    public interface IViewModel<TParameter, TResult> : IViewModel<TParameter>, IViewModelWithResult<TResult>
    {
    }
}
