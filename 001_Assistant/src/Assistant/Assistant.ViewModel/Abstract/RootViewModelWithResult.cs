/*
 * Root view model that also produces a result through CloseCompletionSource. Destroying the view
 * while it finishes, before a result is set, cancels the task, so awaiting callers do not wait
 * forever.
 */
using System.Threading.Tasks;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.Abstract
{
	public abstract class RootViewModelWithResult<TResult> : RootViewModel<ChildViewModel>, IViewModelWithResult<TResult>
	{
		#region Properties

		/// <summary>
		/// A new source is created per instance; the setter allows it to be replaced.
		/// </summary>
		public TaskCompletionSource<TResult> CloseCompletionSource { get; set; } = new TaskCompletionSource<TResult>();

		#endregion


		#region Methods

		public override void ViewDestroy(bool viewFinishing = true)
		{
			if (viewFinishing && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
			{
				CloseCompletionSource.TrySetCanceled();
			}

			base.ViewDestroy(viewFinishing);
		}

		#endregion
	}
}
