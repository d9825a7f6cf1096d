/*
 * Binds one barcode row in product details, whose view model is the generic TextItemViewModel; its
 * Text is shown as is in barcodeTextView through the default text binding. InitView looks up the
 * view and CreateBindingSet binds it, so the lookup has to come first or the binding would target
 * a null view.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.ProductDetails
{
  public class BarcodeItemViewHolder : BindableViewHolder<TextItemViewModel>
  {
    private TextView _barcodeTextView;

    public BarcodeItemViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public BarcodeItemViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TextItemViewModel>, TextItemViewModel> itemSet)
    {
      itemSet.Bind(_barcodeTextView).To(vm => vm.Text);
    }

    protected override void InitView(View itemView)
    {
      _barcodeTextView = itemView.FindViewById<TextView>(Resource.Id.barcodeTextView);
    }
  }
}
