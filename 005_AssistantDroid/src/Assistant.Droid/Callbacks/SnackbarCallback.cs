/*
 * Snackbar callback that runs a given action after the snackbar is dismissed, whatever the
 * dismissal reason; a null action is ignored.
 */
using Google.Android.Material.Snackbar;
using Object = Java.Lang.Object;

namespace Assistant.Droid.Callbacks;

public class SnackbarCallback: BaseTransientBottomBar.BaseCallback
{
    private readonly Action _onDismissed;

    public SnackbarCallback(Action onDismissed)
    {
        _onDismissed = onDismissed;
    }

    public override void OnDismissed(Object transientBottomBar, int e)
    {
        base.OnDismissed(transientBottomBar, e);
        _onDismissed?.Invoke();
    }
}
