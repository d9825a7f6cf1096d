/*
 * Completes a task when a dialog is cancelled, so code awaiting the dialog resumes with a fixed
 * fallback result, which is false unless another default is given.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Java.Lang;

namespace RENRILIO.UI.Platforms.Droid.Listeners
{
    public class DialogOnCancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
    {
        private readonly TaskCompletionSource<bool> taskCompletionSource;
        private readonly bool defaultResult;

        public DialogOnCancelListener(TaskCompletionSource<bool> taskCompletionSource, bool defaultResult = default)
        {
            this.taskCompletionSource = taskCompletionSource;
            this.defaultResult = defaultResult;
        }

        public void OnCancel(IDialogInterface dialog)
        {
            // TrySetResult leaves the task untouched if it was already completed elsewhere, so a
            // cancel that follows a choice does not throw.
            _ = taskCompletionSource.TrySetResult(defaultResult);
        }
    }
}
