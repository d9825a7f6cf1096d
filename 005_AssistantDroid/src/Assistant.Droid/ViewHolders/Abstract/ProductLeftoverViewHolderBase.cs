/*
 * Shows one stock-leftover row: the market prefix and name, the rest, defect and reserved
 * quantities, and a price, with title labels taken from localization ids. Subclasses choose the
 * background, muted text and price colours through three abstract colour resource ids. InitView
 * looks up the views and then calls InitStyles, which builds the price span. CreateBindingSet
 * passes that span to the price converter, so it must run after InitView, or the converter gets a
 * null parameter.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Extensions;
using Assistant.ViewModel.ProductDetails.ProductLeftover;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public abstract class ProductLeftoverViewHolderBase<TViewModel> : BindableViewHolder<TViewModel>
        where TViewModel : ProductLeftoverItemBaseViewModel
    {
        /// <summary>
        /// The text appearance handed to StringToSpannableStringConverter for the price. It is
        /// created in InitStyles and read only when the bindings are built.
        /// </summary>
        private TextAppearanceSpan _priceSpan;

        private TextView _marketCodeTextView;
        private TextView _marketNameTextView;
        private TextView _quantityTextView;
        private TextView _brokenTextView;
        private TextView _priceTextView;
        private TextView _quantityTitleTextView;
        private TextView _brokenTitleTextView;
        private TextView _reservedTextView;
        private TextView _reservedTitleTextView;

        /// <summary>
        /// These colour resource ids are resolved with the GetColor extension in InitStyles. They
        /// give the row background, the muted colour for the market code and the base price text,
        /// and the colour inside the price span.
        /// </summary>
        protected abstract int BackgroundColorId { get; }
        protected abstract int MarketNameColorId { get; }
        protected abstract int PriceCurrencyColorId { get; }

        public ProductLeftoverViewHolderBase(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) 
            : base(handle, ownership)
        {
        }

        public ProductLeftoverViewHolderBase(View itemView, IMvxAndroidBindingContext context) 
            : base(itemView, context)
        {
        }
                
        protected override void InitView(View itemView)
        {
            _marketCodeTextView = itemView.FindViewById<TextView>(Resource.Id.marketCodeTextView);
            _marketNameTextView = itemView.FindViewById<TextView>(Resource.Id.marketNameTextView);
            _quantityTextView = itemView.FindViewById<TextView>(Resource.Id.quantityTextView);
            _brokenTextView = itemView.FindViewById<TextView>(Resource.Id.brokenTextView);
            _reservedTextView = itemView.FindViewById<TextView>(Resource.Id.reservedTextView);
            _priceTextView = itemView.FindViewById<TextView>(Resource.Id.priceTextView);
            _quantityTitleTextView = itemView.FindViewById<TextView>(Resource.Id.quantityTitleTextView);
            _brokenTitleTextView = itemView.FindViewById<TextView>(Resource.Id.brokenTitleTextView);
            _reservedTitleTextView = itemView.FindViewById<TextView>(Resource.Id.reservedTitleTextView);

            InitStyles(itemView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TViewModel>, TViewModel> itemSet)
        {
            itemSet.Bind(_marketCodeTextView)
                .To(vm => vm.Prefix);

            itemSet.Bind(_marketNameTextView)
                .To(vm => vm.MarketName);

            itemSet.Bind(_quantityTextView)
                .To(vm => vm.Rest);

            itemSet.Bind(_brokenTextView)
                .To(vm => vm.Defect);

            itemSet.Bind(_reservedTextView)
               .To(vm => vm.Reserved);

            // Price is bound twice to the same text view. This binding sets spanned text through
            // BindTextFormatted. The next one drives BindHidden from the same value through
            // NullOrEmptyConverter, so visibility follows Price through that converter.
            itemSet.Bind(_priceTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.Price).WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _priceSpan });

            itemSet.Bind(_priceTextView)
                .For(v => v.BindHidden())
                .To(vm => vm.Price).WithConversion<NullOrEmptyConverter>(null);

            // The three quantity titles get their text from localization ids rather than from the
            // item, so they stay the same on every row.
            itemSet.Bind(_quantityTitleTextView).ToLocalizationId("QuantityTitle");
            itemSet.Bind(_reservedTitleTextView).ToLocalizationId("ReservedTitle");
            itemSet.Bind(_brokenTitleTextView).ToLocalizationId("BrokenTitle");
        }

        private void InitStyles(View itemView)
        {
            // The span uses the roboto font resource, normal style, the text_large dimension as
            // its size, and a single-colour ColorStateList built from PriceCurrencyColorId. The
            // null link colour leaves link colouring unset.
            _priceSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal,
                Resource.Dimension.text_large.GetIntDimen(), ColorStateList.ValueOf(PriceCurrencyColorId.GetColor()), null);

            // The background comes from the subclass's BackgroundColorId, so each concrete row
            // type can tint the whole row differently.
            itemView.SetBackgroundColor(BackgroundColorId.GetColor());

            var mutedTextColor = MarketNameColorId.GetColor();

            // The market code and the price share the muted colour from MarketNameColorId. Despite
            // that name, the market name view is not recoloured here.
            _marketCodeTextView.SetTextColor(mutedTextColor);
            _priceTextView.SetTextColor(mutedTextColor);
        }
    }
}
