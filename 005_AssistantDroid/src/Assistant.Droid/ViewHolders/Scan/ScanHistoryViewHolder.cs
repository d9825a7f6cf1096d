/*
 * Plain scan history row that only forwards both constructors to ScanHistoryViewHolderBase and
 * adds no views or bindings. The IntPtr and JniHandleOwnership constructor lets the Android
 * runtime wrap an existing Java object.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Scan.Items;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.Scan
{
  public class ScanHistoryViewHolder : ScanHistoryViewHolderBase<ScanHistoryItemViewModel>
  {
    public ScanHistoryViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public ScanHistoryViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }
  }
}
