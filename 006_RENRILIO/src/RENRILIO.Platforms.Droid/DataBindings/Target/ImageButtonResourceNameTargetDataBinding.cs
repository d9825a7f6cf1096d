/*
 * Shows a drawable on an ImageButton, looked up by its resource name. A name with no matching
 * drawable clears the image, while a missing Resources leaves it unchanged. The binding only
 * writes to the view, so Dispose does nothing.
 */
using Android.Widget;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.DataBindings.Bindings.Factories;

namespace RENRILIO.Platforms.Droid.DataBindings.Target;

public class ImageButtonResourceNameTargetDataBinding : BaseTargetDataBinding<ImageButton, string>
{
    /// <summary>
    /// Unlike the other keys here, this one is a literal, and its text equals
    /// ImageViewResourceNameTargetDataBinding.BindingKey while being registered for ImageButton.
    /// </summary>
    public const string BindingKey = "ImageViewResourceNameTargetDataBinding";

    public ImageButtonResourceNameTargetDataBinding(ImageButton target) : base(target, BindingMode.OneWayToSource) { }

    public static void Register(ITargetDataBindingFactory registry)
    {
        registry.Register<ImageButton, string>(BindingKey,
          (ImageButton target, BindingMode _) =>
             new ImageButtonResourceNameTargetDataBinding(target));
    }

    protected override void SetTargetValueImpl(string value)
    {
        var context = Target!.Context;
        var resources = context!.Resources;
        if (resources is null)
            return;

        // Looks the name up among drawables in the context's own package. "Drawable".ToLower()
        // gives the resource type "drawable".
        var resourceId = resources.GetIdentifier(value, "Drawable".ToLower(), context.PackageName);
        // GetIdentifier returns 0 when no drawable has that name. The image is then cleared rather
        // than left as before.
        if (resourceId is 0)
        {
            Target.SetImageDrawable(null);
            return;
        }

        var drawable = context?.Resources?.GetDrawable(resourceId, context.Theme);
        if (drawable is not null)
            Target.SetImageDrawable(drawable);
    }

    public override void Dispose()
    {
    }
}
