/*
 * Shows a lift section of a transport document: floor, apartment, elevator and code. Each one is
 * shown as a heading and value pair under a localized section title. InitView caches nine text
 * views from the item layout. CreateBindingSet then binds every heading to a localization key and
 * every value to the matching LiftItemViewModel property.
 */
using Android.Views;
using Android.Widget;
using Assistant.Droid.Extensions;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class LiftViewHolder : BindableViewHolder<LiftItemViewModel>
    {
        /// <summary>
        /// The fields come in heading and value pairs. Each pair shares an id stem in the layout,
        /// such as tvFloorTitle and tvFloor.
        /// </summary>
        private TextView _titleTextView;
        private TextView _floorTitleTextView;
        private TextView _floorTextView;
        private TextView _apartmentTitleTextView;
        private TextView _apartmentTextView;
        private TextView _elevatorTitleTextView;
        private TextView _elevatorTextView;
        private TextView _codeTitleTextView;
        private TextView _codeTextView;

        #region Lifecycle

        /// <summary>
        /// JNI constructor that the Android runtime uses when it re-creates the managed wrapper for
        /// an existing Java object.
        /// </summary>
        public LiftViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership) { }

        public LiftViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        #endregion

        /// <summary>
        /// Every lookup assumes the inflated layout has these ids. If an id is missing, its field
        /// stays null and the binding that targets it has no view.
        /// </summary>
        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.tvTitle);
            _floorTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvFloorTitle);
            _floorTextView = itemView.FindViewById<TextView>(Resource.Id.tvFloor);
            _apartmentTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvApartmentTitle);
            _apartmentTextView = itemView.FindViewById<TextView>(Resource.Id.tvApartment);
            _elevatorTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvElevatorTitle);
            _elevatorTextView = itemView.FindViewById<TextView>(Resource.Id.tvElevator);
            _codeTitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvCodeTitle);
            _codeTextView = itemView.FindViewById<TextView>(Resource.Id.tvCode);
        }

        /// <summary>
        /// Headings come from localization keys, so they follow the app language. Values come
        /// straight from the view model with no conversion, so they appear exactly as the view
        /// model formats them.
        /// </summary>
        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<LiftItemViewModel>, LiftItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView)
                .ToLocalizationId("TransportLiftTitle");

            itemSet.Bind(_floorTitleTextView)
                .ToLocalizationId("TransportFloorTitle");

            itemSet.Bind(_floorTextView)
                .To(vm => vm.Floor);

            itemSet.Bind(_apartmentTitleTextView)
                .ToLocalizationId("TransportApartmentTitle");

            itemSet.Bind(_apartmentTextView)
                .To(vm => vm.Apartment);

            itemSet.Bind(_elevatorTitleTextView)
                .ToLocalizationId("TransportElevatorTitle");

            itemSet.Bind(_elevatorTextView)
                .To(vm => vm.Elevator);

            itemSet.Bind(_codeTitleTextView)
                .ToLocalizationId("TransportCodeTitle");

            itemSet.Bind(_codeTextView)
                .To(vm => vm.Code);
        }
    }
}
