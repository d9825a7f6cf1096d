using System.Threading.Tasks;

namespace RENRILIO.ViewModel.Abstract
{
    public interface IViewModelWithResult<TResult> : IViewModel
    {
        /// <summary>
        /// It completes only once: a second SetResult throws, TrySetResult returns false.
        /// </summary>
        TaskCompletionSource<TResult> CloseCompletionSource { get; }
    }
}
