/*
 * Displays one barcode of an online document: a formatted title with a copy button, a barcode
 * image rendered from a string, and a fallback message. InitView builds the title span before it
 * looks up the views. CreateBindingSet hands that span to the title converter and switches the
 * image and the message on IsBarcodeAvailable. Tapping the image runs ShowBarcodeCommand.
 */
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Converters;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

using static RENRILIO.UI.Platforms.Droid.Extensions.IntExtensions;
using static Assistant.Extensions.BindingDescriptionExtensions;
using static MvvmCross.Platforms.Android.Binding.MvxAndroidPropertyBindingExtensions;
using AndroidX.AppCompat.Widget;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Preview {

	public class OnlineDocumentBarcodeItemViewHolder : BindableViewHolder<OnlineDocumentBarcodeItemViewModel> {

		/// <summary>
		/// Text style passed to the title converter as its parameter. It is built once per view
		/// holder in InitResources.
		/// </summary>
		private TextAppearanceSpan _documentNameSpan;

		private TextView _barcodeTitle;
		private ImageButton _copyButton;
		private AppCompatImageView _barcodeImageView;
		private TextView _barcodeAvailabilityTextView;

		public OnlineDocumentBarcodeItemViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) :
			base(handle, ownership) { }

		public OnlineDocumentBarcodeItemViewHolder(View itemView, IMvxAndroidBindingContext context) :
			base(itemView, context) { }

		#region Methods

		protected override void InitView(View itemView) {
			// This sets _documentNameSpan, which CreateBindingSet passes to the title converter,
			// so it has to be set before the bindings are built.
			InitResources();
			_barcodeTitle = itemView.FindViewById<TextView>(Resource.Id.barcode_title);
			_copyButton = itemView.FindViewById<ImageButton>(Resource.Id.btn_copy);
			_barcodeImageView = itemView.FindViewById<AppCompatImageView>(Resource.Id.barcode_image);
			_barcodeAvailabilityTextView = itemView.FindViewById<TextView>(Resource.Id.barcode_availability_text);
		}

		protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OnlineDocumentBarcodeItemViewModel>,
			OnlineDocumentBarcodeItemViewModel> itemSet) {
			// BindTextFormatted targets the formatted text so that the title can carry spans.
			// StringToSpannableStringConverter receives the span wrapped in a Java object array.
			itemSet.Bind(_barcodeTitle)
				.For(v => v.BindTextFormatted())
				.To(vm => vm.BarcodeTitle)
				.WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentNameSpan });
			itemSet.Bind(_copyButton).For(v => v.BindClick()).To(vm => vm.CopyBarcodeTitleCommand);
			itemSet.Bind(_barcodeImageView)
				.For(v => v.BindBitmap())
				.To(vm => vm.Barcode)
				.WithConversion<StringToBarcodeBitmapConverter>(700);
			itemSet.Bind(_barcodeImageView).For(v => v.BindClick()).To(vm => vm.ShowBarcodeCommand);
			// The image is tied to the visible binding and the unavailable text to the hidden
			// binding on the same flag, so each state shows one of them in place of the other.
			itemSet.Bind(_barcodeImageView).For(v => v.BindVisible()).To(vm => vm.IsBarcodeAvailable);
			itemSet.Bind(_barcodeAvailabilityTextView).ToLocalizationId("OnlineOrderBarcodeUnavailable");
			itemSet.Bind(_barcodeAvailabilityTextView).For(v => v.BindHidden()).To(vm => vm.IsBarcodeAvailable);
		}

		private void InitResources() {
			// The null color arguments leave the text color unchanged. The size is the
			// text_small_2 dimension read as an int.
			_documentNameSpan = new TextAppearanceSpan("@font/roboto_medium", Android.Graphics.TypefaceStyle.Bold,
				Resource.Dimension.text_small_2.GetIntDimen(), null, null);
		}
		#endregion
	}
}
