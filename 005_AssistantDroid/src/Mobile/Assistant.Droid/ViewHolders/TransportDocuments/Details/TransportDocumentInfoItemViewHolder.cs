/*
 * Shows the header card of a transport document: a payment-state badge, a tappable barcode image,
 * the creation date and time, the creator's name and an online status, each value under a
 * localized caption. InitView first builds a text appearance span and then caches the views.
 * CreateBindingSet binds them to TransportDocumentInfoItemViewModel through converters for colour,
 * text, bitmap and styled text. The span must exist before the binding set is created, because it
 * is captured as a converter parameter.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.Droid.Converters;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using FFImageLoading.Cross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class TransportDocumentInfoItemViewHolder
        : RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<TransportDocumentInfoItemViewModel>
    {
        /// <summary>
        /// Styling handed to StringToSpannableStringConverter for the date field; it is created
        /// once per holder in InitResources.
        /// </summary>
        private TextAppearanceSpan _timeTextAppearanceSpanSpan;
        private TextView _documentPaymentStatusTextView;
        private FrameLayout _barcodeContainerLayout;
        private MvxCachedImageView _barcodeImageView;
        private TextView _datePlaceholderTextView;
        private TextView _dateTextView;
        private TextView _authorPlaceholderTextView;
        private TextView _authorTextView;
        private TextView _statusPlaceholderTextView;
        private TextView _statusTextView;

        public TransportDocumentInfoItemViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public TransportDocumentInfoItemViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            // This runs before the lookups and before CreateBindingSet reads
            // _timeTextAppearanceSpanSpan; otherwise a null span would be placed in the converter
            // parameter array.
            InitResources();

            _documentPaymentStatusTextView = itemView.FindViewById<TextView>(Resource.Id.document_payment_status_text_view);
            _barcodeContainerLayout = itemView.FindViewById<FrameLayout>(Resource.Id.barcode_container);
            _barcodeImageView = itemView.FindViewById<MvxCachedImageView>(Resource.Id.barcode_image_view);
            _datePlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.date_placeholder_text_view);
            _dateTextView = itemView.FindViewById<TextView>(Resource.Id.date_text_view);
            _authorPlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.author_placeholder_text_view);
            _authorTextView = itemView.FindViewById<TextView>(Resource.Id.author_text_view);
            _statusPlaceholderTextView = itemView.FindViewById<TextView>(Resource.Id.status_placeholder_text_view);
            _statusTextView = itemView.FindViewById<TextView>(Resource.Id.status_text_view);
        }
        
        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<TransportDocumentInfoItemViewModel>, TransportDocumentInfoItemViewModel> bindingSet)
        {
            // The same State value drives two bindings: EnumToColorConverter sets the badge
            // background and EnumToStringPresentationConverter sets its text, so both change
            // together whenever State changes.
            bindingSet.Bind(_documentPaymentStatusTextView)
                .For(v => v.BindBackgroundColor())
                .To(vm => vm.State)
                .WithConversion<EnumToColorConverter>();

            bindingSet.Bind(_documentPaymentStatusTextView)
                .To(vm => vm.State)
                .WithConversion<EnumToStringPresentationConverter>();
            
            // StringToBarcodeBitmapConverter turns the Barcode string into a bitmap and receives
            // 700 as its converter parameter.
            bindingSet.Bind(_barcodeImageView)
                .For(v => v.BindBitmap())
                .To(vm => vm.Barcode)
                .WithConversion<StringToBarcodeBitmapConverter>(700);
            
            // A tap on the barcode image executes OpenBarcodeCommand on the view model.
            bindingSet.Bind(_barcodeImageView)
                .For(v => v.BindClick())
                .To(vm => vm.OpenBarcodeCommand);
            
            bindingSet.Bind(_datePlaceholderTextView)
                .ToLocalizationId("CreationDateAndTime");
            
            // BindTextFormatted sets styled text rather than plain text, and the span is passed
            // inside a Java.Lang.Object array as the converter parameter.
            bindingSet.Bind(_dateTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.CreationDateTime)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _timeTextAppearanceSpanSpan });

            bindingSet.Bind(_authorPlaceholderTextView)
                .ToLocalizationId("TransportDocumentCreatorName");
            
            bindingSet.Bind(_authorTextView)
                .To(vm => vm.CreatorFullName);
            
            bindingSet.Bind(_statusPlaceholderTextView)
                .ToLocalizationId("TransportDocument1CStatusTitle");
            
            bindingSet.Bind(_statusTextView)
                .To(vm => vm.OnlineStatus);
        }
        
        private void InitResources()
        {
            // The arguments follow Android's TextAppearanceSpan order: font family, style, text
            // size in pixels from the actionbar_title_text_size dimension, text colour wrapped as
            // a single-state ColorStateList, and no link colour.
            _timeTextAppearanceSpanSpan = new TextAppearanceSpan(
                "@font/roboto",
                TypefaceStyle.Normal,
                Resource.Dimension.actionbar_title_text_size.GetIntDimen(),
                ColorStateList.ValueOf(Resource.Color.colorSecondary.GetColor()),
                null);
        }
    }
}
