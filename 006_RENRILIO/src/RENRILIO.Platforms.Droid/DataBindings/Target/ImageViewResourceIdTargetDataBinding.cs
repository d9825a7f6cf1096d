/*
 * Shows a drawable on an ImageView from an int resource id pushed in by the binding. Register adds
 * it under the class name and ignores the requested mode. The binding only writes to the view, so
 * Dispose has nothing to release.
 */
using Android.Widget;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.DataBindings.Bindings.Factories;

namespace RENRILIO.Platforms.Droid.DataBindings.Target;

public class ImageViewResourceIdTargetDataBinding : BaseTargetDataBinding<ImageView, int>
{
    public const string BindingKey = nameof(ImageViewResourceIdTargetDataBinding);

    public ImageViewResourceIdTargetDataBinding(ImageView target) : base(target, BindingMode.OneWayToSource) { }

    public static void Register(ITargetDataBindingFactory registry)
    {
        registry.Register<ImageView, int>(BindingKey,
          (ImageView target, BindingMode _) =>
             new ImageViewResourceIdTargetDataBinding(target));
    }

    protected override void SetTargetValueImpl(int value)
    {
        var context = Target!.Context;
        // A null context, null Resources or null drawable leaves the current image unchanged.
        var drawable = context?.Resources?.GetDrawable(value, context.Theme);
        if (drawable is not null)
            Target.SetImageDrawable(drawable);
    }

    public override void Dispose()
    {
    }
}
