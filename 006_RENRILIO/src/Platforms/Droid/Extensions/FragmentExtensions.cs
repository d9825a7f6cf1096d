/*
 * Hides the soft keyboard for a dialog fragment, using its root view's window token and its
 * activity's input method manager. The fragment must already have both a view and an activity, and
 * the boolean result of the call is discarded.
 */
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Views.InputMethods;
using RENRILIO.UI.Platforms.Droid.Views.Fragments;
using RENRILIO.ViewModel;

namespace RENRILIO.UI.Platforms.Droid.Extensions
{
    public static class FragmentExtensions
    {
        public static void CloseKeyboard<TViewModel>(this BaseDialogFragment<TViewModel> dialogFragment) where TViewModel : PageViewModel
        {
            var currentWindowIdentificator = dialogFragment.View!.RootView?.WindowToken;
            var inputMethodManager = dialogFragment.Activity!.GetSystemService(Context.InputMethodService) as InputMethodManager;

            _ = inputMethodManager?.HideSoftInputFromWindow(currentWindowIdentificator, HideSoftInputFlags.None);
        }
    }
}
