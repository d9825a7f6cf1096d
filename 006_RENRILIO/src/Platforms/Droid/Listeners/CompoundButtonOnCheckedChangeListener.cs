/*
 * Adapts Android's checked-change callback to a .NET action that receives only the new checked
 * state; the button itself is dropped, and a null action turns the callback into a no-op.
 */
using System;
using Android.Widget;
using Java.Lang;

namespace RENRILIO.UI.Platforms.Droid.Listeners
{
    public class CompoundButtonOnCheckedChangeListener : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
    {
        private readonly Action<bool>? _checkedChangedAction;

        public CompoundButtonOnCheckedChangeListener(Action<bool>? checkedChangedAction)
        {
            _checkedChangedAction = checkedChangedAction;
        }

        public void OnCheckedChanged(CompoundButton? buttonView, bool isChecked)
        {
            _checkedChangedAction?.Invoke(isChecked);
        }
    }
}
