/*
 * Row holder for a market store item that adds no views or bindings of its own; all it shows comes
 * from the searchable base class.
 */
using System;
using Android.Runtime;
using Android.Views;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Cart.Checkout;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TradeDocuments;

public class MarketStoreViewHolder : SearchableViewHolderBase<MarketStoreItemViewModel>
{
	public MarketStoreViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
	{
	}

	public MarketStoreViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
	{
	}
}
