/*
 * Needs two back presses to leave: the first shows a short hint and arms a flag, and a second
 * press while the flag is set sends the task to the background. Every press schedules the flag to
 * clear after 2000 ms. Presses at 0 and 1500 ms therefore quit, while presses at 0 and 2500 ms
 * show the hint twice.
 */
using Android.OS;
using Android.Widget;
using RENRILIO.ViewModel;

namespace Assistant.Droid.Views.Activities.Abstract;

public abstract class DoublePressExitBaseActivity<TViewModel> : AssistantBaseActivity<TViewModel>
    where TViewModel : PageViewModel
{
    private const int CloseConfirmationDelay = 2000; // ms
        
    private bool _isQuitPending;

    protected DoublePressExitBaseActivity(int layoutId)
        : base(layoutId)
    {
    }

    public override void OnBackPressed()
    {
        if (_isQuitPending)
        {
            OnQuitPending();
        }
        else
        {
            OnNotQuitPending();
            _isQuitPending = true;
        }
            
        new Handler(Looper.MainLooper).PostDelayed(() =>
        {
            _isQuitPending = false;
        }, CloseConfirmationDelay);
    }

    protected virtual void OnQuitPending()
    {
        // Moves the whole task to the background instead of finishing the activity.
        MoveTaskToBack(true);
    }

    protected virtual void OnNotQuitPending()
    {
        Toast
            .MakeText(this, Assistant.Resources.Strings.AppDoublePressExitHint, ToastLength.Short)
            .Show();
    }
}
