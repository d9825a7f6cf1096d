/*
 * Shows native Android alert dialogs on the main thread and reports the user's choice through a
 * Task<bool>. Each method builds an AlertDialog.Builder on the current MAUI activity and completes
 * a TaskCompletionSource from the button callbacks. When there is no activity, or it is finishing,
 * the task resolves at once, so callers are not left waiting for a dialog that cannot appear.
 */
using Android.App;
using Android.Content;

namespace RENRILIO.Platforms.Droid.Platform
{
	public class Dialog : UserDialogsImpl, IDialog
	{
		public Dialog(Func<Activity> getTopActivity) : base(getTopActivity)
		{
		}

		public virtual Task<bool> ShowYesNoAsync(string title, string message, string positiveButtonText, string negativeButtonText)
		{
			// The callbacks use TrySetResult, so any call after the task has completed is ignored
			// instead of throwing.
			var tcs = new TaskCompletionSource<bool>();
			MainThread.BeginInvokeOnMainThread(() =>
			{
				var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;
				if (activity != null && !activity.IsFinishing)
				{
					using (var builder = new AlertDialog.Builder(activity))
					{
						builder.SetTitle(title);
						builder.SetMessage(message);
						
						builder.SetPositiveButton(positiveButtonText, 
							(sender, args) => tcs.TrySetResult(true)
						);

						builder.SetNegativeButton(negativeButtonText, 
							(sender, args) => tcs.TrySetResult(false)
						);
						
						// Because cancel is disabled, the dialog can only close through the two
						// buttons, so the result is always true or false from a click.
						builder.SetCancelable(false);
						builder.Show();
					}
				}
				else
				{
					// No usable activity counts as a negative answer.
					tcs.TrySetResult(false);
				}
			});
			return tcs.Task;
		}

		public virtual Task<bool> ShowAsync(string title, string message, string positiveButtonText)
		{
			var tcs = new TaskCompletionSource<bool>();
			MainThread.BeginInvokeOnMainThread(() =>
			{
				var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;
				if (activity != null && !activity.IsFinishing)
				{
					using (var builder = new AlertDialog.Builder(activity))
					{
						builder.SetTitle(title);
						builder.SetMessage(message);
						builder.SetPositiveButton(positiveButtonText, 
							(sender, args) => tcs.TrySetResult(true)
						);
						// Back press or touching outside goes to DialogOnCancelListener, which is
						// given the task and true.
						builder.SetOnCancelListener(new DialogOnCancelListener(tcs, true));
						builder.Show();
					}
				}
				else
				{
					// No usable activity counts as acknowledged, matching the single button's
					// true.
					tcs.TrySetResult(true);
				}
			});
			return tcs.Task;
		}
	}
}
