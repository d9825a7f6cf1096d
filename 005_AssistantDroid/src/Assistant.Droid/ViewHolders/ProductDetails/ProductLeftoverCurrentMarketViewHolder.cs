/*
 * Styles the leftover row for the current market by overriding the colour resource ids that
 * ProductLeftoverViewHolderBase reads, and also looks up a reservedContainer layout. Unlike
 * ProductLeftoverViewHolder, it gives the price currency the same colour as the market name.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.ProductDetails.ProductLeftover;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.ProductDetails
{
  public class ProductLeftoverCurrentMarketViewHolder : ProductLeftoverViewHolderBase<ProductLeftoverCurrentMarketItemViewModel>
  {
    private LinearLayout _reservedContainer;

    public ProductLeftoverCurrentMarketViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public ProductLeftoverCurrentMarketViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }

    protected override int BackgroundColorId => Resource.Color.product_leftover_current_market_background;

    protected override int MarketNameColorId => Resource.Color.product_leftover_item_text;

    /// <summary>
    /// Delegates to MarketNameColorId, so the two always share one colour and changing that
    /// property changes both.
    /// </summary>
    protected override int PriceCurrencyColorId => MarketNameColorId;

    protected override void InitView(View itemView)
    {
      // The base lookups run first, and only then is this holder's extra view found.
      base.InitView(itemView);
      _reservedContainer = itemView.FindViewById<LinearLayout>(Resource.Id.reservedContainer);
    }
  }
}
