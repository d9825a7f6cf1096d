/*
 * Shows one service of a transport document as a card: the service name, price, discount and
 * amount to pay, each value beside a localized caption. InitView caches eight text views from the
 * item layout, and CreateBindingSet binds them to ServiceItemViewModel, so those lookups must
 * already have run when the binding set is built. The carousel holder in this document creates
 * these holders for its horizontal list using the item_service_info layout.
 */
using Android.Widget;
using Android.Views;
using System;
using System.Linq.Expressions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class ServiceItemViewHolder
        : BindableViewHolder<ServiceItemViewModel>
    {
        /// <summary>
        /// These references are cached once per holder, so rebinding to another view model does not
        /// repeat the FindViewById lookups; each one stays null if its id is missing from the
        /// inflated layout.
        /// </summary>
        private TextView _titleTextView;
        private TextView _subtitleTextView;
        private TextView _priceTitleTextView;
        private TextView _priceTextView;
        private TextView _toPayTitleTextView;
        private TextView _discountTitleTitleTextView;
        private TextView _discountTextView;
        private TextView _toPayTextView;

        public ServiceItemViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public ServiceItemViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.title_text_view);
            _subtitleTextView = itemView.FindViewById<TextView>(Resource.Id.subtitle_text);
            _priceTitleTextView = itemView.FindViewById<TextView>(Resource.Id.price_title_text_view);
            _priceTextView = itemView.FindViewById<TextView>(Resource.Id.price_text_view);
            _toPayTitleTextView = itemView.FindViewById<TextView>(Resource.Id.to_pay_title_text_view);
            _discountTitleTitleTextView = itemView.FindViewById<TextView>(Resource.Id.discount_tilte_text_view);
            _discountTextView = itemView.FindViewById<TextView>(Resource.Id.discount_text_view);
            _toPayTextView = itemView.FindViewById<TextView>(Resource.Id.to_pay_text_view);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ServiceItemViewModel>, ServiceItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView)
                .To(vm => vm.ServiceName);

            itemSet.Bind(_subtitleTextView)
                .To(vm => vm.ServiceName);

            // Caption views get fixed localized text by key and do not change with the view model,
            // while the paired value views follow TotalPrice, Discount and ToPay.
            itemSet.Bind(_priceTitleTextView)
                .ToLocalizationId("TransportServicePriceTitle");

            itemSet.Bind(_priceTextView)
                .To(vm => vm.TotalPrice);

            itemSet.Bind(_toPayTitleTextView)
                .ToLocalizationId("TransportToPayTitle");

            itemSet.Bind(_discountTitleTitleTextView)
                .ToLocalizationId("TransportDocumentsDiscountTitle");

            itemSet.Bind(_discountTextView)
                .To(vm => vm.Discount);

            itemSet.Bind(_toPayTextView)
                .To(vm => vm.ToPay);
        }
    }
}
