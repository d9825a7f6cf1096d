/*
 * A recycler view holder for a CityItemViewModel item that adds no views or bindings of its own;
 * all of its behaviour comes from SearchableViewHolderBase, and it only forwards its two
 * constructors.
 */
using System;
using Android.Views;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating
{
    public class CityItemViewHolder
        : SearchableViewHolderBase<CityItemViewModel>
    {
        public CityItemViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public CityItemViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
        }
    }
}
