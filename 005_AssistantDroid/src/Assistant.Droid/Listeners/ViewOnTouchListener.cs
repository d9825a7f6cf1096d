/*
 * Wraps a delegate as an Android touch listener; the delegate's return value reports whether the
 * touch was consumed, and with no delegate the touch is reported as not handled.
 */
using System;
using Android.Views;

namespace Assistant.Droid.Listeners
{
    public class ViewOnTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        private readonly Func<View, MotionEvent, bool> _touchAction;

        public ViewOnTouchListener(Func<View, MotionEvent, bool> touchAction)
        {
            _touchAction = touchAction;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            return _touchAction?.Invoke(v, e) ?? false;
        }
    }
}
