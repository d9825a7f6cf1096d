/*
 * Binding named MvvmCrossCachedImageWithPlaceholder that shows a product's image in a cached image
 * view. A product with a preview picture loads it by path. A product without one gets a drawable
 * chosen from its goods type, and a null product gets the default product drawable.
 */
using Android.Widget;
using Assistant.Data.Entities;
using Assistant.Droid.Converters;
using RENRILIO.Extensions;
using FFImageLoading.Cross;
using FFImageLoading.Views;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Assistant.Droid.Bindings
{
    public class ProductImageWithPlaceholderBinding : MvxAndroidTargetBinding<MvxCachedImageView, IProductEntity>
    {
        public ProductImageWithPlaceholderBinding(MvxCachedImageView target)
            : base(target)
        {
        }

        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            IMvxTargetBinding CreateBinding(MvxCachedImageView imageView) => new ProductImageWithPlaceholderBinding(imageView);
            var factory = new MvxCustomBindingFactory<MvxCachedImageView>("MvxCachedImageWithPlaceholder", CreateBinding);
            registry.RegisterFactory(factory);
        }

        protected override void SetValueImpl(MvxCachedImageView target, IProductEntity entity)
        {
            if (entity != null)
            {
                if (entity.PreviewPicture.IsNotEmpty())
                {
                    // The method returns early here so the goods-type drawable is not set on top
                    // of the image being loaded by path.
                    target.ImagePath = entity.PreviewPicture;
                    return;
                }

                target.SetImageResource(GoodTypeToDrawableIdConverter.Convert(entity.GoodType));
            }
            else
            {
                target.SetImageResource(Resource.Drawable.product_default);
            }
        }
    }
}
