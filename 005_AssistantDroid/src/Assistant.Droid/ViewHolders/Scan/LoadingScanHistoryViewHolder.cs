/*
 * Adds a loading indicator to a scan history row, with the shared row parts coming from
 * ScanHistoryViewHolderBase. This holder shows progressBarLayout while the view model's
 * IsProductSearchInProgress is true. Both overrides call the base first, so the shared views exist
 * and are bound before the extra view is handled.
 */
using Android.Runtime;
using Assistant.Converters;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Scan.Items;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using View = Android.Views.View;

namespace Assistant.Droid.ViewHolders.Scan
{
  public class LoadingScanHistoryViewHolder : ScanHistoryViewHolderBase<LoadingScanHistoryItemViewModel>
  {
    private View progressBarLayout;
    
    public LoadingScanHistoryViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public LoadingScanHistoryViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }

    protected override void InitView(View itemView)
    {
      base.InitView(itemView);
      progressBarLayout = itemView.FindViewById(Resource.Id.progressBarLayout);
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<LoadingScanHistoryItemViewModel>, LoadingScanHistoryItemViewModel> itemSet)
    {
      base.CreateBindingSet(itemSet);
      // BindVisible shows the layout while the flag is true and hides it when false, so the
      // indicator disappears once the search ends.
      itemSet.Bind(progressBarLayout).For(v => v.BindVisible()).To(vm => vm.IsProductSearchInProgress);
    }
  }
}
