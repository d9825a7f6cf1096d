/*
 * Shows one product photo by binding the view model's Path to the ImagePath property of an
 * MvxCachedImageView, the FFImageLoading view that loads and caches images from that path.
 * InitView finds the image view by id before CreateBindingSet binds it. Without that order the
 * binding would target a null view, so a reordered or missing layoutImageView breaks the row.
 */
using Android.Runtime;
using Android.Views;
using Assistant.ViewModel.Product.Photo;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using FFImageLoading.Cross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.ProductDetails
{
  public class ProductPhotoItemViewHolder : BindableViewHolder<ProductPhotoItemViewModel>
  {
    private MvxCachedImageView _layoutImageView;

    public ProductPhotoItemViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public ProductPhotoItemViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }
    
    protected override void InitView(View itemView)
    {
      _layoutImageView = itemView.FindViewById<MvxCachedImageView>(Resource.Id.layoutImageView);
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ProductPhotoItemViewModel>, ProductPhotoItemViewModel> itemSet)
    {
      itemSet.Bind(_layoutImageView).For(v => v.ImagePath).To(vm => vm.Path);
    }
  }
}
