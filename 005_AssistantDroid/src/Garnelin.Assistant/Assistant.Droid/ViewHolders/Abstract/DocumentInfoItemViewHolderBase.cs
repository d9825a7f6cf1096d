/*
 * Abstract recycler row for document details. InitView looks up the payment status view, the
 * barcode container and cached image, and placeholder and value text views for date, author,
 * client name, phone and Vygoda card, then stores them in protected fields and prepares shared
 * resources. No bindings are made here, so subclasses add their own using these fields and
 * TimeTextAppearanceSpanSpan. That span has normal weight, the smallTime size and the secondary
 * text colour.
 */
using System;
using System.Linq.Expressions;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.Abstract;
using RENRILIO.Localization.ViewModels;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using FFImageLoading.Cross;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public abstract class DocumentInfoItemViewHolderBase<T> : BindableViewHolder<T>
        where T : MvxLocalizableItemViewModel
    {
        /// <summary>
        /// Created in InitResources and not used in this class, so subclasses decide where to apply
        /// it; it stays null until InitView has run.
        /// </summary>
        protected TextAppearanceSpan TimeTextAppearanceSpanSpan;
        protected TextView DocumentPaymentStatusTextView;
        protected FrameLayout BarcodeContainerLayout;
        protected MvxCachedImageView BarcodeImageView;
        /// <summary>
        /// Placeholder and value views come in pairs: date, author, client, client phone and Vygoda
        /// card.
        /// </summary>
        protected TextView DatePlaceholderTextView;
        protected TextView DateTextView;
        protected TextView AuthorPlaceholderTextView;
        protected TextView AuthorTextView;
        protected TextView ClientPlaceholderTextView;
        protected TextView ClientNameTextView;
        protected TextView ClientPhonePlaceholderTextView;
        protected TextView ClientPhoneTextView;
        protected TextView ClientVygodaCardPlaceholderTextView;
        protected TextView ClientVygodaCardTextView;

        public DocumentInfoItemViewHolderBase(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }

        public DocumentInfoItemViewHolderBase(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        protected override void InitView(View itemView)
        {
            DocumentPaymentStatusTextView = itemView.FindViewById<TextView>(Resource.Id.documentPaymentStatusTextView);
            BarcodeContainerLayout = itemView.FindViewById<FrameLayout>(Resource.Id.barcodeContainerLayout);
            BarcodeImageView = itemView.FindViewById<MvxCachedImageView>(Resource.Id.barcodeImageView);
            DatePlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.datePlaceholderTextView);
            DateTextView = itemView.FindViewById<TextView>(Resource.Id.dateTextView);
            AuthorPlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.authorPlaceholderTextView);
            AuthorTextView = itemView.FindViewById<TextView>(Resource.Id.authorTextView);
            ClientPlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.clientPlaceholderTextView);
            ClientNameTextView = itemView.FindViewById<TextView>(Resource.Id.clientNameTextView);
            ClientPhonePlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.clientPhonePlaceholderTextView);
            ClientPhoneTextView = itemView.FindViewById<TextView>(Resource.Id.clientPhoneTextView);
            ClientVygodaCardPlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.clientVygodaCardPlaceholderTextView);
            ClientVygodaCardTextView = itemView.FindViewById<TextView>(Resource.Id.clientVygodaCardTextView);
            // InitResources must come after the lookups because it sets the background of
            // BarcodeContainerLayout, which is null until FindViewById assigns it.
            InitResources();
        }

        private void InitResources()
        {
            var timeSize = (int)Resource.Dimension.smallTime.GetIntDimen();
            TimeTextAppearanceSpanSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, timeSize, ColorStateList.ValueOf(Resource.Color.secondTextColor.GetColor()), null);
            // The barcode container background is built from the barcode_corner_radius dimension
            // and the concrete colour resource, with zero for the last two arguments.
            BarcodeContainerLayout.SetBackgroundDrawable(Resource.Dimension.barcode_corner_radius, Resource.Color.concrete, 0, 0);
        }
    }
}
