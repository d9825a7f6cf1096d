/*
 * Registers the "ImageSource" target binding for ImageView. A bound Stream is decoded into a
 * Bitmap and shown. Null is ignored, and a non-stream value goes to ThrowThenHandle.
 */
using Android.Graphics;
using Android.Widget;

using RENRILIO.Extensions;

using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

using System.IO;

namespace RENRILIO.UI.Platforms.Droid.Bindings
{
    /// <summary>
    /// Sets image source for target <see cref="ImageView"/> from <see cref="Stream"/>
    /// </summary>
    public class ImageSourceBinding : MvxAndroidTargetBinding
    {
        private readonly ImageView imageView;

        public ImageSourceBinding(ImageView imageView) : base(imageView)
        {
            this.imageView = imageView;
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterFactory(new MvxCustomBindingFactory<ImageView>(
                "ImageSource",
                (imageView) => new ImageSourceBinding(imageView)));
        }

        public override System.Type TargetValueType => typeof(Stream);

        protected override void SetValueImpl(object target, object value)
        {
            if (value == null || target == null)
                return;

            if (value is Stream stream)
            {
                // Decodes from the stream's current position and leaves the stream open.
                // DecodeStream returns null for data it cannot decode, and that null is then set
                // as the bitmap.
                var bitmap = BitmapFactory.DecodeStream(stream);
                imageView.SetImageBitmap(bitmap);
            }
            else
            {
                ExceptionExtensions.ThrowThenHandle<ImageSourceBinding>(new System.ArgumentException());
            }
        }
    }
}
