/*
 * Selectable scan history row. On top of the base row it shows productSelectedImageView and sets
 * the row's Selected state, both from the view model's IsSelected. InitView and CreateBindingSet
 * call the base first, then add the image lookup and the two bindings.
 */
using Android.Runtime;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Scan.Items;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using View = Android.Views.View;

namespace Assistant.Droid.ViewHolders.Scan
{
  public class SelectableScanHistoryViewHolder : ScanHistoryViewHolderBase<SelectableScanHistoryItemViewModel>
  {
    private ImageView _productSelectedImageView;

    public SelectableScanHistoryViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public SelectableScanHistoryViewHolder(View itemView, IMvxAndroidBindingContext context)
        : base(itemView, context)
    {
    }

    protected override void InitView(View itemView)
    {
      base.InitView(itemView);
      _productSelectedImageView = itemView.FindViewById<ImageView>(Resource.Id.productSelectedImageView);
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<SelectableScanHistoryItemViewModel>, SelectableScanHistoryItemViewModel> itemSet)
    {
      base.CreateBindingSet(itemSet);
      itemSet.Bind(_productSelectedImageView).For(v => v.BindVisible()).To(vm => vm.IsSelected);
      // Setting Android's View.Selected on the whole row lets selector drawables react to the
      // selected state, and both bindings follow one flag so the icon and the state stay in step.
      itemSet.Bind(ItemView).For(v => v.Selected).To(vm => vm.IsSelected);
    }
  }
}
