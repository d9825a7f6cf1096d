/*
 * Bottom sheet callback that turns each slide update into a StateChanged event carrying the sheet
 * view and a derived state.
 */
using Android.Views;
using Assistant.Droid.EventArgs;
using Google.Android.Material.BottomSheet;

namespace Assistant.Droid.Callbacks;

public class NotifiableBottomSheetCallback : BottomSheetBehavior.BottomSheetCallback
{
    private readonly float _minHeight;
    private readonly float? _maxHeight;

    public NotifiableBottomSheetCallback(float minHeight = 0, float? maxHeight = null)
    {
        _minHeight = minHeight;
        _maxHeight = maxHeight;
    }

    public event EventHandler<BottomSheetStateEventArgs> StateChanged;

    /// <summary>
    /// The slide value maps to expanded when it is 1 or more, to collapsed when it equals the
    /// minimum passed to the constructor (0 by default), and to settling otherwise; for example,
    /// 0.4 with the default minimum gives settling.
    /// </summary>
    public override void OnSlide(View bottomSheet, float newState)
    {
        float maxState = _maxHeight ?? bottomSheet.Height;

        if (newState >= 1f)
        {
            StateChanged?.Invoke(bottomSheet, new BottomSheetStateEventArgs(BottomSheetBehavior.StateExpanded));
        }
        else if (newState == _minHeight)
        {
            StateChanged?.Invoke(bottomSheet, new BottomSheetStateEventArgs(BottomSheetBehavior.StateCollapsed));
        }
        else
        {
            StateChanged?.Invoke(bottomSheet, new BottomSheetStateEventArgs(BottomSheetBehavior.StateSettling));
        }
    }

    public override void OnStateChanged(View p0, int p1)
    {

    }
}
