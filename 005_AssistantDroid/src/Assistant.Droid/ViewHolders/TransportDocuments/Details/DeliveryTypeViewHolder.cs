/*
 * Fills one delivery row with its date and delivery type. It caches five text views from the item
 * layout. Three of them are headings bound to localization keys, one shows the view model's
 * DeliveryType, and one shows DeliveryDateTimeFormatted converted into styled text. The bindings
 * read the fields set in InitView, so they depend on InitView having run first.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Extensions;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class DeliveryTypeViewHolder : BindableViewHolder<DeliveryDateTypeItemViewModel>
    {
        /// <summary>
        /// Built once per holder in InitResources and handed to the date converter as its
        /// parameter. It uses the roboto font, normal style, the document-number text size and the
        /// desktop colour.
        /// </summary>
        private Android.Text.Style.TextAppearanceSpan _documentNameSpan;

        private TextView _titleTextView;
        private TextView _typeTitleTextView;
        private TextView _typeTextView;
        private TextView _dateTitleTextView;
        private TextView _dateTextView;

        #region Lifecycle

        public DeliveryTypeViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership) { }

        public DeliveryTypeViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        #endregion

        protected override void InitView(View itemView)
        {
            // Runs before the view lookups so the span already exists when CreateBindingSet puts
            // it into the converter parameter array. If it ran later, that array would hold null
            // instead.
            InitResources();

            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.tvTitle);
            _typeTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvTypeTitle);
            _typeTextView = itemView.FindViewById<TextView>(Resource.Id.tvType);
            _dateTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvDateTimeTitle);
            _dateTextView = itemView.FindViewById<TextView>(Resource.Id.tvDateTime);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<DeliveryDateTypeItemViewModel>, DeliveryDateTypeItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView)
                .ToLocalizationId("TransportDeliveryTitle");

            itemSet.Bind(_typeTitleTextView)
                .ToLocalizationId("TransportDeliveryTypeTitle");

            itemSet.Bind(_typeTextView)
                .To(vm => vm.DeliveryType);

            itemSet.Bind(_dateTitleTextView)
                .ToLocalizationId("TransportDateTime");

            // Uses BindTextFormatted rather than a plain text binding so the spannable returned by
            // StringToSpannableStringConverter is shown with its spans. The holder's span goes in
            // as the converter parameter.
            itemSet.Bind(_dateTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.DeliveryDateTimeFormatted)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentNameSpan });
        }

        private void InitResources()
        {
            // ColorStateList.ValueOf wraps one colour, so the text has the same colour in every
            // view state. The final null is the link colour list.
            _documentNameSpan = new Android.Text.Style.TextAppearanceSpan("@font/roboto", Android.Graphics.TypefaceStyle.Normal,
                Resource.Dimension.transport_list_item_document_number_text.GetIntDimen(),
                ColorStateList.ValueOf(Resource.Color.desktop.GetColor()), null);
        }
    }
}
