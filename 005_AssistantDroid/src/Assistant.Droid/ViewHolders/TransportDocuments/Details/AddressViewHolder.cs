/*
 * Shows one address item as label and value pairs. InitView looks up the thirteen text views in
 * the item layout. CreateBindingSet binds the six value views to address properties of
 * AddressItemViewModel, and binds the heading and six labels to localization ids. The bindings
 * read the fields that InitView fills, so the views must be looked up before the binding set is
 * built.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class AddressViewHolder : BindableViewHolder<AddressItemViewModel>
    {
        /// <summary>
        /// Section heading. Unlike the other views it has no paired value view, and its text comes
        /// only from a localization id.
        /// </summary>
        private TextView _titleTextView;

        /// <summary>
        /// Each label field below is followed by its value field. Labels get localized text, while
        /// values get data from the bound item.
        /// </summary>
        private TextView _settlementTitleTextView;
        private TextView _settlementTextView;
        private TextView _streetTitleTextView;
        private TextView _streetTextView;
        private TextView _houseTitleTextView;
        private TextView _houseTextView;
        private TextView _corpsTitleTextView;
        private TextView _corpsTextView;
        private TextView _entranceTitleTextView;
        private TextView _entranceTextView;
        private TextView _featuresTitleTextView;
        private TextView _featuresTextView;

        public AddressViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }

        public AddressViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        /// <summary>
        /// Every id used here has to exist in the item layout, because each field found here is
        /// later used as a binding target.
        /// </summary>
        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.tv_title);

            _settlementTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tv_title_settlement);
            _settlementTextView = itemView.FindViewById<TextView>(Resource.Id.tv_settlement);
            _streetTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tv_title_street);
            _streetTextView = itemView.FindViewById<TextView>(Resource.Id.tv_street);
            _houseTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tv_title_house);
            _houseTextView = itemView.FindViewById<TextView>(Resource.Id.tv_house);
            _corpsTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tv_title_corps);
            _corpsTextView = itemView.FindViewById<TextView>(Resource.Id.tv_corps);
            _entranceTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tv_title_entrance);
            _entranceTextView = itemView.FindViewById<TextView>(Resource.Id.tv_entrance);
            _featuresTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tv_title_features);
            _featuresTextView = itemView.FindViewById<TextView>(Resource.Id.tv_features);
        }

        /// <summary>
        /// None of the bindings ask for TwoWay, so the address is display only. The localized
        /// labels do not change with the bound item; only the six value views do.
        /// </summary>
        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<AddressItemViewModel>,
            AddressItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView).ToLocalizationId("TransportAddressTitle");

            itemSet.Bind(_settlementTitleTextView).ToLocalizationId("TransportSettlementTitle");
            itemSet.Bind(_settlementTextView).To(vm => vm.SettlementName);
            itemSet.Bind(_streetTitleTextView).ToLocalizationId("TransportStreetTitle");
            itemSet.Bind(_streetTextView).To(vm => vm.StreetName);
            itemSet.Bind(_houseTitleTextView).ToLocalizationId("TransportHouseTitle");
            itemSet.Bind(_houseTextView).To(vm => vm.HouseNumber);
            itemSet.Bind(_corpsTitleTextView).ToLocalizationId("TransportCorpsTitle");
            itemSet.Bind(_corpsTextView).To(vm => vm.CorpsNumber);
            itemSet.Bind(_entranceTitleTextView).ToLocalizationId("TransportEntranceTitle");
            itemSet.Bind(_entranceTextView).To(vm => vm.Entrance);
            // The key and the property are both spelled with FeaturesOfRravel. Each must match its
            // localization entry or view model member exactly for the binding to resolve.
            itemSet.Bind(_featuresTitleTextView).ToLocalizationId("TransportFeaturesOfRravelTitle");
            itemSet.Bind(_featuresTextView).To(vm => vm.FeaturesOfRravel);
        }
    }
}
