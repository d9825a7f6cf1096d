/*
 * Renders the heading of a product properties group by binding the group view model's Title into
 * titleTextView. It is the heading counterpart to the name and value rows of
 * ProductPropertiesViewHolder. InitView's lookup has to precede CreateBindingSet, or the binding
 * would target a null view and the title would never appear.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.ProductDetails;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.ProductDetails
{
  public class ProductPropertiesGroupTitleViewHolder : BindableViewHolder<ProductPropertiesGroupTitleViewModel>
  {
    private TextView _titleTextView;

    public ProductPropertiesGroupTitleViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public ProductPropertiesGroupTitleViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }
    
    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ProductPropertiesGroupTitleViewModel>, ProductPropertiesGroupTitleViewModel> itemSet)
    {
      itemSet.Bind(_titleTextView).To(vm => vm.Title);
    }

    protected override void InitView(View itemView)
    {
      _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
    }
  }
}
