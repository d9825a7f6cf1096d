/*
 * Fills the bottom area of a purchased-product row in a trade document. It looks up the
 * quantity-per-price, price and old-price views, then binds them to the item view model after the
 * base bindings. HasOldPrice drives two things at once: the colour of the price and whether the
 * struck-through old price is shown.
 */
using System;
using System.Linq.Expressions;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Documents.Preview;
using RENRILIO.UI.Platforms.Droid.Bindings;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TradeDocuments
{
	public class TradeDocumentDetailsItemViewHolder :
		MutableProductItemBaseViewHolder<PurchasedProductEntity, TradeDocumentDetailsItemViewModel>
	{
		private TextView _quantityPerPriceTextView;
		private TextView _oldPriceTextView;
		private TextView _priceTextView;

		public TradeDocumentDetailsItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle,
			ownership)
		{
		}

		public TradeDocumentDetailsItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView,
			context)
		{
		}

		protected override void InitBottomContentView(View itemView)
		{
			_quantityPerPriceTextView = itemView.FindViewById<TextView>(Resource.Id.quantityPerPrice);
			_priceTextView = itemView.FindViewById<TextView>(Resource.Id.price);

			_oldPriceTextView = itemView.FindViewById<TextView>(Resource.Id.oldPrice);
			// Assigning StrikeThruText draws a line through the old price, so it reads as a
			// superseded amount next to the current one.
			_oldPriceTextView.PaintFlags = PaintFlags.StrikeThruText;
		}

		protected override void CreateBindingSet(
			MvxFluentBindingDescriptionSet<BindableViewHolder<TradeDocumentDetailsItemViewModel>, TradeDocumentDetailsItemViewModel>
				itemSet)
		{
			base.CreateBindingSet(itemSet);
			
			itemSet.Bind(_quantityPerPriceTextView).To(vm => vm.QuantityPerPrice);
			itemSet.Bind(_priceTextView).To(vm => vm.TotalPrice);
			// The tuple passes two colour resources to the converter, which picks between them by
			// HasOldPrice, so the price colour changes whenever an old price exists.
			itemSet.Bind(_priceTextView)
				.For(v => v.BindTextColor())
				.To(vm => vm.HasOldPrice)
				.WithConversion<BoolToColorConverter>((Resource.Color.rare_red.GetColor(), Resource.Color.font_color.GetColor()));
			
			// The old price is hidden when there is none, so an empty struck-through field is
			// never left on screen.
			itemSet.Bind(_oldPriceTextView).For(v => v.BindVisible()).To(v => v.HasOldPrice);
			itemSet.Bind(_oldPriceTextView).To(vm => vm.TotalOldPrice);
		}
	}
}
