/*
 * Binding registered under the name ImageViewTintBinding that tints an ImageView with a bound
 * Color. The color is wrapped in a single-state ColorStateList, so the tint is the same in every
 * view state. ImageViewCompat applies the tint on older API levels as well.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;
using AndroidX.Core.Widget;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Assistant.Droid.Bindings
{
    public class ImageViewTintBinding : MvxAndroidTargetBinding<ImageView, Color>
    {
        public ImageViewTintBinding(ImageView target)
            : base(target)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            IMvxTargetBinding CreateBinding(ImageView imageView) => new ImageViewTintBinding(imageView);
            var factory = new MvxCustomBindingFactory<ImageView>("ImageViewTintBinding", CreateBinding);
            registry.RegisterFactory(factory);
        }

        protected override void SetValueImpl(ImageView imageView, Color color)
        {
            ImageViewCompat.SetImageTintList(imageView, ColorStateList.ValueOf(color));
        }
    }
}
