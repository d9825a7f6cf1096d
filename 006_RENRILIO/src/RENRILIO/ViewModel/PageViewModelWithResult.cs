/*
 * Page view model whose caller can await a result through CloseCompletionSource.
 */
using System.Threading.Tasks;
using RENRILIO.Commands;
using RENRILIO.ViewModel.Abstract;

namespace RENRILIO.ViewModel
{
	public abstract class PageViewModelWithResult<TResult> : PageViewModel, IViewModelWithResult<TResult>
	{
		public override void ViewDestroy(bool viewFinishing = true)
		{
			// If the view finishes before a result is set, the task is cancelled, so code awaiting
			// it is released.
			if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted &&
			    !CloseCompletionSource.Task.IsFaulted)
				CloseCompletionSource.TrySetCanceled();

			base.ViewDestroy(viewFinishing);
		}
		
		public TaskCompletionSource<TResult> CloseCompletionSource { get; set; } = new TaskCompletionSource<TResult>();
	}
}
