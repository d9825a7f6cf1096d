/*
 * Binding target that applies a bound Color as a tint on a view's existing background drawable. It
 * is registered in MvvmCross under the name "BackgroundTint", which
 * BindingExtensions.BindBackgroundTint returns.
 */
using System;
using Android.Graphics;
using Android.Views;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Assistant.Droid.Bindings;

public class BackgroundTintBinding : MvxAndroidTargetBinding<View, Color>
{
    public BackgroundTintBinding(View target)
        : base(target)
    {

    }

    public static void Register(IMvxTargetBindingFactoryRegistry registry)
    {
        Func<View, IMvxTargetBinding> func = (view) => (new BackgroundTintBinding(view));
        MvxCustomBindingFactory<View> factory = new ("BackgroundTint", func);
        registry.RegisterFactory(factory);
    }

    protected override void SetValueImpl(View target, Color value)
    {
        // A view without a background drawable is left unchanged; no drawable is created to tint.
        target.Background?.SetTint(value);
    }
}
