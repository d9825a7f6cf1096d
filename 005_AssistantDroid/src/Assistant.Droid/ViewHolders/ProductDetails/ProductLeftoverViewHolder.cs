/*
 * Styles the ordinary leftover row by supplying three colour resource ids to
 * ProductLeftoverViewHolderBase. It adds no views or bindings of its own, so all layout handling
 * and data come from that base.
 */
using Android.Runtime;
using Android.Views;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.ProductDetails.ProductLeftover;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.ProductDetails
{
  public class ProductLeftoverViewHolder : ProductLeftoverViewHolderBase<ProductLeftoverItemViewModel>
  {
    public ProductLeftoverViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public ProductLeftoverViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }

    protected override int BackgroundColorId => Resource.Color.product_leftover_other_market_background;

    protected override int MarketNameColorId => Resource.Color.product_leftover_title_text;

    /// <summary>
    /// Has its own currency colour, whereas ProductLeftoverCurrentMarketViewHolder reuses its
    /// market name colour here.
    /// </summary>
    protected override int PriceCurrencyColorId => Resource.Color.product_leftover_price_currency;
  }
}
