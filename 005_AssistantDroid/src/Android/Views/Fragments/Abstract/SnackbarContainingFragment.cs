/*
 * Keeps one Snackbar per fragment and reuses it for every message, with a circular countdown
 * indicator inserted at the start of its layout. ShowSnackbar creates and styles the snackbar on
 * first use, and later calls only change its text. InitSnackbar then sets the callback, duration
 * and anchor, and a one-second timer counts down from UndoAnimationDuration.Seconds while updating
 * the indicator. The SnackbarCallback is given DisposeTimer. InitView must run before
 * ShowSnackbar, because it finds the host layout and creates the indicator.
 */
using Android.Views;
using Assistant.Droid.Callbacks;
using Assistant.Droid.Views.Controls;
using Assistant.Extensions;
using Android.Widget;
using Microsoft.Maui.ApplicationModel;
using System;
using System.Timers;
using StyleConstants = Assistant.Common.Constants;
using AColor = Android.Graphics.Color;
using GoogleColor = Android.Graphics.Color;
using Google.Android.Material.Snackbar;

namespace Assistant.Droid.Views.Fragments.Abstract;

public abstract class SnackbarContainingFragment<TViewModel> : AssistantBaseFragment<TViewModel>,
                                                               ISnackbarContainingFragment
                                                                  where TViewModel : RENRILIO.ViewModel.PageViewModel
{
    private SnackbarCallback _snackbarCallback;

    private View _snackbarLayout;

    private View _snackbarAnchorView;

    private CircularProgressTextIndicator _progressIndicator;

    private System.Timers.Timer _timer;

    private double _timerLeftTime;

    protected SnackbarContainingFragment(int fragmentLayoutId) : base(fragmentLayoutId)
    {
    }

    public Snackbar Snackbar { get; private set; }

    protected virtual int SnackbarLayoutId => Resource.Id.snackbarLayout;

    public virtual void InitSnackbar(int undoPosition)
    {
        // Removes the previous callback from the reused snackbar so callbacks do not pile up
        // across messages.
        Snackbar?.RemoveCallback(_snackbarCallback);

        if (undoPosition > -1)
        {
            _snackbarCallback = new SnackbarCallback(DisposeTimer);

            Snackbar?.AddCallback(_snackbarCallback);
        }

        // Converts seconds to milliseconds, e.g. 5 becomes 5000; this replaces the LengthLong
        // given at creation.
        Snackbar?.SetDuration(StyleConstants.UndoAnimationDuration.Seconds * 1000);

        Snackbar?.SetAnchorView(_snackbarAnchorView);
    }

    public void ShowSnackbar(string snackbarTitleText, int undoPosition = -1, ViewStates progressIndicatorVisiblity = ViewStates.Visible)
    {
        if (Snackbar is null)
        {
            // The snackbar is attached to the layout found in InitView; if Make returns null
            // nothing is shown.
            Snackbar = Snackbar.Make(_snackbarLayout, snackbarTitleText, Snackbar.LengthLong);

            if (Snackbar is null)
            {
                return;
            }

            StyleSnackbar();
        }
        else
        {
            Snackbar.SetText(snackbarTitleText);
        }

        InitSnackbar(undoPosition);

        // Stops the previous countdown so two timers never drive the same indicator.
        if (_timer is not null)
        {
            DisposeTimer();
        }

        _progressIndicator.Visibility = progressIndicatorVisiblity;

        // Resets the indicator to empty, with the full number of seconds as its text.
        _progressIndicator.Progress = 0;
        _progressIndicator.ProgressText = StyleConstants.UndoAnimationDuration.Seconds.ToString();

        StartTimer();
        Snackbar.Show();
    }

    public void DismissSnackbar()
    {
        if (_snackbarCallback != null)
        {
            Snackbar?.RemoveCallback(_snackbarCallback);

            _snackbarCallback = null;
        }

        // Dismisses only a snackbar that is visible or waiting to show.
        if (Snackbar != null && Snackbar.IsShownOrQueued)
        {
            Snackbar.Dismiss();
        }
    }

    protected override void InitView()
    {
        base.InitView();

        _snackbarLayout = View.FindViewById(SnackbarLayoutId);
        // The snackbar is anchored above the bottom navigation view, when the layout has one.
        _snackbarAnchorView = View.FindViewById(Resource.Id.bottomNavigationView);

        InitProgressIndicator();
    }

    private void StyleSnackbar()
    {
        Snackbar.SetActionTextColor((int)GoogleColor.Yellow);

        var snackbarView = Snackbar.View;

        snackbarView.SetBackgroundResource(Resource.Drawable.snackbar_background);

        var textView = snackbarView.FindViewById<TextView>(Resource.Id.snackbar_text);

        // Without the text view the indicator is never added and the text keeps its default style.
        if (textView is null) return;

        textView.SetTextColor(AColor.White);

        // The indicator goes in at index 0 of the text's parent, so it sits before the message.
        textView.SetMaxLines(2);

        ((ViewGroup)textView.Parent).AddView(_progressIndicator, 0);
    }

    private void InitProgressIndicator()
    {
        var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
        {
            Gravity = GravityFlags.Center
        };

        _progressIndicator = new CircularProgressTextIndicator(Context)
        {
            Duration = StyleConstants.UndoAnimationDuration.Seconds,
            LayoutParameters = layoutParams
        };
    }

    private void StartTimer()
    {
        _timerLeftTime = StyleConstants.UndoAnimationDuration.Seconds;

        // Fires every 1000 ms, one tick per countdown second.
        _timer = TimerExtensions.CreateAndStart(1000, OnTimerElapsed, true);
    }

    private void DisposeTimer()
    {
        _timer?.DisposeTimer(OnTimerElapsed);
        _timer = null;
    }

    private void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        // Decrements before checking: with 5 seconds the ticks show 4, 3, 2, 1, 0, and the sixth
        // tick reaches -1 and stops the timer.
        _timerLeftTime--;

        if (_timerLeftTime < 0)
        {
            _timer?.Stop();

            return;
        }

        // The timer event arrives off the UI thread, so the text change is posted to the main
        // thread.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            _progressIndicator.ProgressText = _timerLeftTime.ToString();
        });

        double currentTime = StyleConstants.UndoAnimationDuration.Seconds - _timerLeftTime;
        // Elapsed seconds times StepSize, rounded up: with 5 seconds and 4 left, currentTime is 1
        // and progress is Ceiling(StepSize).
        int progressUpdate = (int)Math.Ceiling(_progressIndicator.StepSize * currentTime);

        _progressIndicator.Progress = progressUpdate;
    }
}
