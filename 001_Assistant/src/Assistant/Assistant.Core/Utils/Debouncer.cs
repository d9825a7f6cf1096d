/*
 * Delays an action and drops it if a newer call arrives first. Each DebounceAsync call cancels the
 * pending delay and starts a new one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Utils
{
	public class Debouncer
	{
		private CancellationTokenSource _cancelTokenSource;

		private Debouncer() { }

		public CancellationToken CancellationToken
			=> _cancelTokenSource?.Token ?? CancellationToken.None;

		public static Debouncer Create()
			=> new Debouncer();

		public async Task<bool> DebounceAsync(Func<Task> func, int milliseconds)
		{
			if (_cancelTokenSource != null && _cancelTokenSource.IsCancellationRequested is false)
			{
				_cancelTokenSource?.Cancel();
			}

			_cancelTokenSource = new CancellationTokenSource();

			try
			{
				// Example with a 300 ms delay: calls at 0 ms and 100 ms. The first returns false;
				// the second runs its func at 400 ms and returns true.
				await Task.Delay(milliseconds, _cancelTokenSource.Token);
				await func();

				return true;
			}
			catch (TaskCanceledException)
			{
				return false;
			}
		}

		public void Cancel()
		{
			_cancelTokenSource?.Cancel();
		}
	}
}
