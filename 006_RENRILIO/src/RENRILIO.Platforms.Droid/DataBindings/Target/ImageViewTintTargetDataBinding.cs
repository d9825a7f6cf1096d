/*
 * Tints an ImageView with a single Color pushed in by the binding, using the AndroidX
 * ImageViewCompat helper. It is registered under the class name, only writes to the view, and has
 * nothing to release on Dispose.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;
using AndroidX.Core.Widget;
using RENRILIO.DataBindings.Bindings.Abstract;
using RENRILIO.DataBindings.Bindings.Enums;
using RENRILIO.DataBindings.Bindings.Factories;

namespace RENRILIO.Platforms.Droid.DataBindings.Target;

public class ImageViewTintTargetDataBinding : BaseTargetDataBinding<ImageView, Color>
{
    public const string BindingKey = nameof(ImageViewTintTargetDataBinding);

    public ImageViewTintTargetDataBinding(ImageView target) : base(target, BindingMode.OneWayToSource) { }

    public static void Register(ITargetDataBindingFactory registry)
    {
        registry.Register<ImageView, Color>(BindingKey,
          (ImageView target, BindingMode _) =>
             new ImageViewTintTargetDataBinding(target));
    }

    protected override void SetTargetValueImpl(Color value)
    {
        // ColorStateList.ValueOf wraps the one color so every view state gets the same tint.
        ImageViewCompat.SetImageTintList(Target, ColorStateList.ValueOf(value));
    }

    public override void Dispose()
    {
    }
}
