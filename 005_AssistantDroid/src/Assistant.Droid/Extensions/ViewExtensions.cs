/*
 * Extension helpers for Android views: one hides the soft keyboard through the input method
 * service, and one sets a text view's text only when the view reference exists.
 */
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Assistant.Droid.Extensions
{
    public static class ViewExtensions
    {
        public static void HideKeyboard(this View view)
        {
            // The pattern match fails when the view, its context or the service is missing, and
            // then nothing happens.
            if (view?.Context?.GetSystemService(Context.InputMethodService) is InputMethodManager inputMethodManager)
            {
                inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// Sets the text when the view is there (e.g. FindViewById found it).
        /// </summary>
        public static void SetTextSafe(this TextView textView, string text)
        {
            if (textView == null)
            {
                return;
            }

            textView.Text = text;
        }
    }
}
