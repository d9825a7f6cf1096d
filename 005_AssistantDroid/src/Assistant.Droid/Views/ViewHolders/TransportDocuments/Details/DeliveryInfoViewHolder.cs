/*
 * Shows an expandable delivery-information section. It inflates its details layout into the
 * expandable area provided by ExpandableArrowViewHolder. It binds a delivery-type heading and
 * value. It also fills a nested list that mixes address, lift and delivery-date rows, each drawn
 * by its own holder.
 */
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Extensions;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Utilities;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Binders;
using System;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class DeliveryInfoViewHolder : ExpandableArrowViewHolder<DeliveryInfoItemViewModel>
    {
        private TextView _typeTitleTextView;
        private TextView _typeTextView;
        private MvxRecyclerView _recyclerView;

        #region Lifecycle

        public DeliveryInfoViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership) { }

        public DeliveryInfoViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        #endregion

        #region Private

        protected override void InitView(View itemView)
        {
            // The base setup runs first, and the lookups run after InflateExpandableView so they
            // can find views added by the inflated section.
            base.InitView(itemView);

            InflateExpandableView(Resource.Layout.content_transport_info_details_section);

            _typeTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvTypeTitle);
            _typeTextView = itemView.FindViewById<TextView>(Resource.Id.tvType);
            _recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<DeliveryInfoItemViewModel>, DeliveryInfoItemViewModel> itemSet)
        {
            // Keeps the base class bindings, for example those for the expand arrow, before adding
            // this section's own bindings.
            base.CreateBindingSet(itemSet);

            itemSet.Bind(_typeTitleTextView)
                .ToLocalizationId("TransportDeliveryTypeTitle");

            itemSet.Bind(_typeTextView)
                .To(vm => vm.ServiceType);

            // One adapter serves three item types. AddressItemViewModel maps to AddressViewHolder,
            // LiftItemViewModel to LiftViewHolder with the contact layout, and
            // DeliveryDateTypeItemViewModel to DeliveryTypeViewHolder. DeliveryItems can mix them
            // in any order. An item whose type is not registered here has no holder mapped to it.
            itemSet.Bind(_recyclerView
                    .BindMultiItems<RecyclerViewBindableAdapter, AddressItemViewModel, AddressViewHolder>(BindingContext, Resource.Layout.content_transport_document_delivery_address)
                    .BindItem<LiftItemViewModel, LiftViewHolder>(Resource.Layout.content_transport_document_contact)
                    .BindItem<DeliveryDateTypeItemViewModel, DeliveryTypeViewHolder>(Resource.Layout.content_transport_document_delivery_type))
                .For(v => v.ItemsSource)
                .To(vm => vm.DeliveryItems);
        }

        #endregion
    }
}
