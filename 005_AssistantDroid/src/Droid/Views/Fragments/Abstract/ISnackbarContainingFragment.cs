/*
 * Lets a fragment show a titled snackbar, with an optional undo position and progress visibility,
 * and dismiss it.
 */
using Android.Views;

namespace Assistant.Droid.Views.Fragments.Abstract
{
    interface ISnackbarContainingFragment
    {
        void ShowSnackbar(string snackbarTitleText, int undoPosition = -1, ViewStates progressIndicatorVisiblity = ViewStates.Visible);
        void DismissSnackbar();
    }
}
