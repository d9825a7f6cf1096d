/*
 * Adapts a .NET action to Android's global layout callback so a view tree observer can run it on
 * each layout pass; a null action does nothing.
 */
using System;
using Android.Views;

namespace Assistant.Droid.Listeners
{
    public class GlobalLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private readonly Action _globalLayoutAction;

        public GlobalLayoutListener(Action globalLayoutAction)
        {
            _globalLayoutAction = globalLayoutAction;
        }

        public void OnGlobalLayout()
        {
            _globalLayoutAction?.Invoke();
        }
    }
}
