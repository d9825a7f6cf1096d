/*
 * Click listener that first runs the action given at construction with the clicked view, then
 * raises Clicked with empty arguments, so both the fixed action and later subscribers can react.
 */
using System;
using Android.Views;
using Java.Lang;

namespace RENRILIO.UI.Platforms.Droid.Listeners
{
    public class ViewOnClickListener : Java.Lang.Object, View.IOnClickListener
    {
        public ViewOnClickListener(Action<View> clickAction)
        {
            ClickAction = clickAction;
        }

        public Action<View> ClickAction { get; }

        public event EventHandler? Clicked;

        public void OnClick(View? v)
        {
            ClickAction?.Invoke(v);
            Clicked?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
