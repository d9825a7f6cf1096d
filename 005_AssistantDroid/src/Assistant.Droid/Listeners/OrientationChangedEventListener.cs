/*
 * Keeps the last reported orientation, so further angles in the same band raise nothing, and sorts
 * each angle, taken modulo 360, into four 90-degree bands.
 */
using System;
using Android.Content;
using Android.Views;
using Orientation = Android.Content.Res.Orientation;

namespace Assistant.Droid.Listeners
{
    /// <summary>
    /// Turns the device rotation angle into portrait/landscape and raises <see cref="OrientationChanged"/> when it changes.
    /// </summary>
    public class OrientationChangedEventListener : OrientationEventListener
    {
        /// <summary>
        /// Starts as Undefined, which a computed orientation never equals, so the first known angle
        /// always raises the event.
        /// </summary>
        private Orientation _orientation = Orientation.Undefined;

        public OrientationChangedEventListener(Context context) : base(context)
        {
        }

        public event EventHandler<Orientation> OrientationChanged;

        public override void OnOrientationChanged(int orientation)
        {
            // An unknown angle is skipped, which leaves the stored orientation as it is and raises
            // nothing.
            if (orientation == OrientationUnknown)
            {
                return;
            }

            var degrees = orientation % 360;
            // Angles within 45 degrees of 0 or 180 are portrait and the rest are landscape; e.g.
            // 100 is landscape, 200 is portrait and 315 is portrait.
            var newOrientation = degrees < 45 || degrees >= 315 || (degrees >= 135 && degrees < 225)
                ? Orientation.Portrait
                : Orientation.Landscape;

            if (newOrientation == _orientation)
            {
                return;
            }

            _orientation = newOrientation;
            OrientationChanged?.Invoke(this, newOrientation);
        }
    }
}
