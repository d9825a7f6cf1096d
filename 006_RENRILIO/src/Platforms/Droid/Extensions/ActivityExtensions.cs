/*
 * Helpers that let an Android activity wait for a result from another activity, and that show,
 * hide or detect the soft keyboard. WaitForResultAsync passes the work to the activity's own
 * IActivityWithResult implementation. The open and close helpers share one routine. That routine
 * first looks up the focused window's token and the input method manager, and returns false when
 * either is missing.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.EventArgs;
using RENRILIO.UI.Platforms.Droid.Views.Activities;

namespace RENRILIO.UI.Platforms.Droid.Extensions
{
    public static class ActivityExtensions
    {
        public static Task<ActivityResultEventArgs> WaitForResultAsync(this Activity activity, Action actionWithResult)
        {
            if (activity is not IActivityWithResult activityWithResult)
            {
                // For an activity without IActivityWithResult, the exception is passed to
                // ThrowThenHandle together with a completed task holding a default result, and
                // whatever that call returns is handed back.
                return new InvalidOperationException("Activity that does not implement IActivityWithResult cannot wait for result").ThrowThenHandle(Task.FromResult(default(ActivityResultEventArgs)));
            }

            return activityWithResult.WaitForResultAsync(actionWithResult);
        }

        public static bool CloseKeyboard(this Activity activity)
        {
            return TryToChangeSoftKeyboardState(activity, (m, t) => m.HideSoftInputFromWindow(t, HideSoftInputFlags.None));
        }

        public static bool OpenKeyboard(this Activity activity, View view)
        {
            // The window token is not used here, but a focused view is still needed, or the shared
            // routine returns false before ShowSoftInput runs.
            return TryToChangeSoftKeyboardState(activity, (m, t) => m.ShowSoftInput(view, ShowFlags.Implicit));
        }

        public static bool IsSoftKeyboardVisible(this View view)
        {
            if (view.RootView is null)
            {
                return false;
            }

            // A gap above 100 between the root height and the view height counts as the keyboard;
            // e.g. root 2000 and view 1500 give 500, so the result is true.
            var keypadHeight = view.RootView.Height - view.Height;

            return keypadHeight > 100;
        }

        private static bool TryToChangeSoftKeyboardState(Activity? activity, Func<InputMethodManager, IBinder, bool> func)
        {
            var currentWindowIdentificator = activity?.CurrentFocus?.WindowToken;
            var inputMethodManagerObject = activity?.GetSystemService(Context.InputMethodService);

            if (currentWindowIdentificator is null || inputMethodManagerObject is not InputMethodManager inputMethodManager)
            {
                return false;
            }

            return func.Invoke(inputMethodManager, currentWindowIdentificator);
        }
    }
}
