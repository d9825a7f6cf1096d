/*
 * Shows one reservation entry in product details: document name, reserved quantity, and the
 * creation date under a localized label. InitView builds the date span first and then looks up the
 * views. CreateBindingSet binds each view and gives that span to StringToSpannableStringConverter
 * for the date. The span lives per holder, so a recycled row keeps using the same instance.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Extensions;
using Assistant.ViewModel.Product.Leftover;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.ProductDetails
{
  public class ProductReserveDetailsViewHolder : BindableViewHolder<ProductReserveDetailsItemViewModel>
  {
    private TextAppearanceSpan _timeTextAppearanceSpanSpan;
    private TextView _titleTextView;
    private TextView _quantityTextView;
    private TextView _dateTitleTextView;
    private TextView _dateTextView;

    public ProductReserveDetailsViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public ProductReserveDetailsViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }

    protected override void InitView(View itemView)
    {
      // Runs ahead of the lookups so the span already exists when CreateBindingSet reads it.
      InitResources();

      _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
      _quantityTextView = itemView.FindViewById<TextView>(Resource.Id.quantityTextView);
      _dateTitleTextView = itemView.FindViewById<TextView>(Resource.Id.date_title);
      _dateTextView = itemView.FindViewById<TextView>(Resource.Id.date_value);
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ProductReserveDetailsItemViewModel>, ProductReserveDetailsItemViewModel> itemSet)
    {
      itemSet.Bind(_titleTextView).To(vm => vm.DocName);
      itemSet.Bind(_quantityTextView).To(vm => vm.Quantity);
      itemSet.Bind(_dateTitleTextView).ToLocalizationId("CreationDateAndTime");
      // The parameter array takes the span reference at binding time, so replacing the field
      // afterwards would not change this binding.
      itemSet.Bind(_dateTextView).For(v => v.BindTextFormatted()).To(vm => vm.Created).WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _timeTextAppearanceSpanSpan });
    }

    private void InitResources()
    {
      var smallTextSize = Resource.Dimension.text_medium.GetIntDimen();
      // Same styling as the date in PriceTagInfoViewHolder: Roboto, normal style, medium text size
      // in pixels, price-currency colour, and no link colour.
      _timeTextAppearanceSpanSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, smallTextSize, ColorStateList.ValueOf(Resource.Color.product_leftover_price_currency.GetColor()), null);
    }
  }
}
