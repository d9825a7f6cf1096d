/*
 * Fills the summary card for a price tag document preview: a status badge, creation date, author,
 * label format type, quantity and a goods list heading. Each value row pairs a label bound to a
 * localization key with a value bound to the view model. InitView finds every view and then builds
 * one text appearance span. CreateBindingSet passes that span to the date converter, so InitView
 * has to run before the bindings are created.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.Extensions;
using Assistant.ViewModel.PriceTags.Preview;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;
using EnumToColorConverter = Assistant.Converters.EnumToColorConverter;
using EnumToStringPresentationConverter = Assistant.Converters.EnumToStringPresentationConverter;
using TextView = Android.Widget.TextView;
using View = Android.Views.View;

namespace Assistant.Droid.ViewHolders.PriceTags
{
  public class PriceTagInfoViewHolder : BindableViewHolder<PriceTagInfoItemViewModel>
  {
    /// <summary>
    /// Span handed to the date converter as its parameter; one instance is built per holder in
    /// InitResources and shared by every value that binding converts.
    /// </summary>
    private TextAppearanceSpan _timeTextAppearanceSpanSpan;

    private TextView _documentPaymentStatusTextView;

    private TextView _datePlaceholderTextView;
    private TextView _dateTextView;
    private TextView _authorPlaceholderTextView;
    private TextView _authorTextView;
        
    private TextView _formatTypePlaceholderTextView;
    private TextView _formatTypeTextView;

    private TextView _quantityPlaceholderTextView;
    private TextView _quantityTextView;

    private TextView _goodsListTextView;

    public PriceTagInfoViewHolder(IntPtr handle, JniHandleOwnership ownership)
      : base(handle, ownership)
    {
    }

    public PriceTagInfoViewHolder(View itemView, IMvxAndroidBindingContext context)
      : base(itemView, context)
    {
    }

    protected override void InitView(View itemView)
    {
      _documentPaymentStatusTextView = itemView.FindViewById<TextView>(Resource.Id.documentPaymenField);

      _datePlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.datePlaceholderTextView);
      _dateTextView = itemView.FindViewById<TextView>(Resource.Id.dateTextView);
      _authorPlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.authorPlaceholderTextView);
      _authorTextView = itemView.FindViewById<TextView>(Resource.Id.authorTextView);
      _formatTypePlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.formatTypePlaceholderTextView);
      _formatTypeTextView = itemView.FindViewById<TextView>(Resource.Id.formatTypeTextView);
      _quantityPlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.quantityPlaceholderTextView);
      _quantityTextView = itemView.FindViewById<TextView>(Resource.Id.quantityTextView);
      // This view gets only the fixed "GoodsList" localization text in CreateBindingSet, acting as
      // a heading with no value binding.
      _goodsListTextView = itemView.FindViewById<TextView>(Resource.Id.goodsListPlaceholderTextView);
            
      // The span must exist before CreateBindingSet, which puts the current reference into the
      // converter parameter array; if it were still null, that array would hold null.
      InitResources();
    }

    protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<PriceTagInfoItemViewModel>, PriceTagInfoItemViewModel> bindingSet)
    {
      // One CompositeStatus drives two bindings on the same view. EnumToColorConverter turns it
      // into the badge background, and the next line turns it into text through
      // EnumToStringPresentationConverter, so label and colour always come from the same value.
      bindingSet.Bind(_documentPaymentStatusTextView).For(v => v.BindBackgroundColor()).To(vm => vm.DocumentState.CompositeStateEntity.CompositeStatus).WithConversion<EnumToColorConverter>();
      bindingSet.Bind(_documentPaymentStatusTextView).To(vm => vm.DocumentState.CompositeStateEntity.CompositeStatus).WithConversion<EnumToStringPresentationConverter>();

      bindingSet.Bind(_datePlaceholderTextView).ToLocalizationId("CreationDateAndTime");
      // BindTextFormatted targets formatted (spannable) text rather than plain Text, and the span
      // is the converter's single parameter.
      bindingSet.Bind(_dateTextView).For(v => v.BindTextFormatted()).To(vm => vm.CreatedAt).WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _timeTextAppearanceSpanSpan });
      bindingSet.Bind(_authorPlaceholderTextView).ToLocalizationId("DocumentCreatorName");
      bindingSet.Bind(_authorTextView).To(vm => vm.AuthorName);
      bindingSet.Bind(_formatTypePlaceholderTextView).ToLocalizationId("DocumentFormatsTypesPlaceholderText");
      bindingSet.Bind(_formatTypeTextView).To(vm => vm.PriceLabelTypeStringPresentation);
      bindingSet.Bind(_quantityPlaceholderTextView).ToLocalizationId("DocumentFormatsQuantityPlaceholderText");
      bindingSet.Bind(_quantityTextView).To(vm => vm.Quantity);
      bindingSet.Bind(_goodsListTextView).ToLocalizationId("GoodsList");
    }

    private void InitResources()
    {
      var smallTextSize = Resource.Dimension.text_medium.GetIntDimen();
      // Arguments in order: Roboto font family, normal style, the medium text dimension as the
      // size in pixels, a single-colour ColorStateList from product_leftover_price_currency, and
      // null for the link colour.
      _timeTextAppearanceSpanSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, smallTextSize, ColorStateList.ValueOf(Resource.Color.product_leftover_price_currency.GetColor()), null);
    }
  }
}
