/*
 * Shows a drawable on an ImageButton, taking an int resource id pushed in by the binding. It only
 * writes to the view and subscribes to nothing, so Dispose has nothing to release. Register adds
 * it under BindingKey, which is the class name, and ignores the requested mode.
 */
using Android.Views;
using Android.Graphics.Drawables;
using Android.Widget;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.DataBindings.Bindings.Factories;

namespace RENRILIO.Platforms.Droid.DataBindings.Target;

public class ImageButtonResourceIdTargetDataBinding : BaseTargetDataBinding<ImageButton, int>
{
    public const string BindingKey = nameof(ImageButtonResourceIdTargetDataBinding);

    public ImageButtonResourceIdTargetDataBinding(ImageButton target) : base(target, BindingMode.OneWayToSource) { }

    public static void Register(ITargetDataBindingFactory registry)
    {
        registry.Register<ImageButton, int>(BindingKey,
          (ImageButton target, BindingMode _) =>
             new ImageButtonResourceIdTargetDataBinding(target));
    }

    protected override void SetTargetValueImpl(int value)
    {
        var context = Target!.Context;
        // The drawable is resolved against the context's theme. A missing context or Resources
        // yields null here, and the next check then leaves the current image in place.
        var drawable = context?.Resources?.GetDrawable(value, context.Theme);
        if (drawable is not null)
            Target.SetImageDrawable(drawable);
    }

    public override void Dispose()
    {
    }
}
