/*
 * Supplies a view holder for StreetItemViewModel items whose view lookup and bindings come from
 * SearchableViewHolderBase; it declares only two constructors, both forwarding to the base.
 */
using System;
using Android.Views;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using R = Assistant.Droid.Resource;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating
{
    public class StreetItemViewHolder : SearchableViewHolderBase<StreetItemViewModel>
    {
        public StreetItemViewHolder(
            IntPtr handle, 
            Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public StreetItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }
    }
}
