/*
 * Renders one product property as two text views, with Name in keyTextView and Value in
 * valueTextView. InitView resolves both views from the item layout and CreateBindingSet binds
 * them, so both ids must exist in the layout and be found before binding.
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
  public class ProductPropertiesViewHolder : BindableViewHolder<ProductPropertiesItemViewModel>
  {
    private TextView _keyTextView;
    private TextView _valueTextView;

    public ProductPropertiesViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public ProductPropertiesViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ProductPropertiesItemViewModel>, ProductPropertiesItemViewModel> itemSet)
    {
      // Both bindings use the default TextView text target with no converter, so names and values
      // appear exactly as the view model provides them.
      itemSet.Bind(_keyTextView).To(vm => vm.Name);
      itemSet.Bind(_valueTextView).To(vm => vm.Value);
    }

    protected override void InitView(View itemView)
    {
      _keyTextView = itemView.FindViewById<TextView>(Resource.Id.keyTextView);
      _valueTextView = itemView.FindViewById<TextView>(Resource.Id.valueTextView);
    }
  }
}
