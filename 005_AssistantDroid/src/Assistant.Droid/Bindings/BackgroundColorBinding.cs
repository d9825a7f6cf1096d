/*
 * Binds a view's background color through MvvmCross's built-in view background color target
 * binding.
 */
using Android.Views;
using MvvmCross.Plugin.Color.Platforms.Android.BindingTargets;

namespace Assistant.Droid.Bindings;

public class BackgroundColorBinding : MvxViewBackgroundColorBinding
{
    public BackgroundColorBinding(View target)
        : base(target)
    {

    }
}
