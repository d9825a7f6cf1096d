/*
 * Binds one product row of an online order preview to its
 * OnlineDocumentDetailsProductItemViewModel, adding leftover, processed quantity, status colour,
 * collect and scan bindings on top of those of MutableProductItemBaseViewHolder. InitView runs the
 * base lookups, builds a text span, then finds its own views; CreateBindingSet runs the base
 * bindings and then uses that span and those views. Several bindings take the whole view model so
 * a converter or lambda can read more than one property.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;
using IntExtensions = RENRILIO.UI.Platforms.Droid.Extensions.IntExtensions;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Preview
{
    public class OnlineOrderProductItemViewHolder : MutableProductItemBaseViewHolder<OnlineOrderGoodEntity, OnlineDocumentDetailsProductItemViewModel>
    {
        private TextView _leftoverTextView;
        private TextView _processedQuantityTextView;
        private FrameLayout _productStatusContainer;
        private TextView _collectTextView;
        private ImageButton _scanImageButton;

        /// <summary>
        /// Text style passed to the processed-quantity converter as its parameter; built in
        /// InitResources.
        /// </summary>
        private TextAppearanceSpan _processedQuantitySpanSpan;

        public OnlineOrderProductItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public OnlineOrderProductItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);

            // The span must exist before CreateBindingSet passes it as a converter parameter; if
            // it were still null, the parameter array would carry null.
            InitResources();

            _leftoverTextView = itemView.FindViewById<TextView>(Resource.Id.leftoverTextView);
            _processedQuantityTextView = itemView.FindViewById<TextView>(Resource.Id.processedQuantityTextView);
            _productStatusContainer = itemView.FindViewById<FrameLayout>(Resource.Id.productStatusContainer);
            _collectTextView = itemView.FindViewById<TextView>(Resource.Id.collectTextView);
            _scanImageButton = itemView.FindViewById<ImageButton>(Resource.Id.scanImageButton);
		}

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OnlineDocumentDetailsProductItemViewModel>, OnlineDocumentDetailsProductItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);

            // No target property is named, so the TextView's default binding target receives
            // RestDateOfCreation.
            itemSet.Bind(_leftoverTextView).To(vm => vm.RestDateOfCreation);

            // ProcessedQuantity is turned into a spannable string styled with the span from
            // InitResources, and BindTextFormatted sets it as formatted text.
            itemSet.Bind(_processedQuantityTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.ProcessedQuantity)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _processedQuantitySpanSpan });

            // The converter gets the whole view model to pick the background colour; the text
            // colour and scan tint below reuse it with parameter true, so background and
            // foreground can differ.
            itemSet.Bind(_productStatusContainer)
                .For(v => v.BindBackgroundColor())
                .To(vm => vm)
                .WithConversion<OnlineOrderProductQuantityToColorConverter>();

            itemSet.Bind(_collectTextView).To(vm => vm.CollectButtonTitle);
    
            itemSet.Bind(_collectTextView)
                .For(v => v.BindTextColor())
                .To(vm => vm)
                .WithConversion<OnlineOrderProductQuantityToColorConverter>(true);
    
            itemSet.Bind(_scanImageButton)
                .For(v => v.BindTint())
                .To(vm => vm)
                .WithConversion<OnlineOrderProductQuantityToColorConverter>(true);

            // The scan button shows only while IsGatheringAvailable is true; the collect text is
            // disabled under the same flag further down.
            itemSet.Bind(_scanImageButton).For(v => v.BindVisible()).To(vm => vm.IsGatheringAvailable);

            // The lambda reads several properties, which is why the whole view model is bound; a
            // status not handled below throws ArgumentOutOfRangeException during conversion.
            itemSet.Bind(_scanImageButton)
                .For(v => v.BindDrawableId())
                .To(vm => vm)
                .WithConversion<int>(vm =>
                {
                    switch (vm.ProductStatus)
                    {
                        case OnlineOrderProductItemStatus.InProgress:
                            return Resource.Drawable.ic_scan_in_progress;
                        case OnlineOrderProductItemStatus.InProgressBlocked:
                            // For a blocked item with IsVStoresPresent true and
                            // IsPartiallyFilledVStoresPresent false the icon is ic_scan_resume;
                            // with partially filled ones it is ic_scan_resume_alt; with none
                            // present it falls through to ic_scan_continue.
                            if (vm.IsVStoresPresent)
                            {
								if (!vm.IsPartiallyFilledVStoresPresent)
									return Resource.Drawable.ic_scan_resume;

								return Resource.Drawable.ic_scan_resume_alt;
							}

                            return Resource.Drawable.ic_scan_continue;
                        case OnlineOrderProductItemStatus.NoStarted:
                            return Resource.Drawable.ic_scan_continue;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(vm.ProductStatus), vm.ProductStatus, null);
                    }
                });

            // The status container and the scan button both fire StartGatheringGoodCommand.
            itemSet.Bind(_productStatusContainer).For(v => v.BindClick()).To(vm => vm.StartGatheringGoodCommand);

            itemSet.Bind(_scanImageButton).For(v => v.BindClick()).To(vm => vm.StartGatheringGoodCommand);

            itemSet.Bind(_collectTextView).For(v => v.Enabled).To(vm => vm.IsGatheringAvailable);

            // BadgesRecyclerView comes from the base class; tapping a badge runs
            // ShowComment1CCommand.
            itemSet.Bind(BadgesRecyclerView).For(v => v.ItemClick).To(vm => vm.ShowComment1CCommand);
        }

		/// <summary>
		/// Builds the processed-quantity span from the roboto_medium font, normal style, the _16dp
		/// dimension as size and CharcoalGrey as colour, with no link colour.
		/// </summary>
		private void InitResources()
        {
            _processedQuantitySpanSpan = new TextAppearanceSpan(
                "@font/roboto_medium",
                TypefaceStyle.Normal,
				IntExtensions.GetIntDimen(Resource.Dimension._16dp),
                ColorStateList.ValueOf(IntExtensions.GetColor(Resource.Color.CharcoalGrey)),
                null);
        }
    }
}
