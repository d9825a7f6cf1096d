/*
 * Shows a filled delivery section of a transport-document form as a clickable summary card bound
 * to its item view model. InitView finds the child views and then builds a styled text span in
 * InitResources. CreateBindingSet binds the views and passes that span to a converter for the
 * delivery details. The span must exist before bindings are created, which is why InitResources
 * runs at the end of InitView. Address and lift headers change color based on whether their fields
 * are filled.
 */
using Android.App;
using Android.Graphics;
using Android.Text.Style;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating.Items.FilledSections;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using FFImageLoading;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using Android.Content.Res;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Platforms.Android.Binding;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating.FilledSections
{
    /// <summary>
    /// Recycler item holder for FilledDeliveryCategoryItemViewModel that shows the delivery type,
    /// address, lift and details.
    /// </summary>
    public class FilledDeliveryCategoryViewHolder : BindableViewHolder<FilledDeliveryCategoryItemViewModel>
    {
        private TextView _titleTextView;
        private TextView _deliveryTypeTextView;
        private TextView _addressTitleTextView;
        private TextView _addressTextView;
        private TextView _liftTitleTextView;
        private TextView _liftTextView;
        private TextView _deliveryDetailsTextView;
        private ViewGroup _categoryContainer;
        /// <summary>
        /// Text style given to the delivery-details converter; it is created once per holder and
        /// reused for every bound item.
        /// </summary>
        private TextAppearanceSpan _deliveryDetailsTextAppearanceSpan;

        public FilledDeliveryCategoryViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public FilledDeliveryCategoryViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        /// <summary>
        /// The view lookups come before InitResources so that the holder is fully set up before any
        /// binding reads its fields.
        /// </summary>
        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            _deliveryTypeTextView = itemView.FindViewById<TextView>(Resource.Id.deliveryTypeTextView);
            _addressTitleTextView = itemView.FindViewById<TextView>(Resource.Id.addressTitleTextView);
            _addressTextView = itemView.FindViewById<TextView>(Resource.Id.addressTextView);
            _liftTitleTextView = itemView.FindViewById<TextView>(Resource.Id.liftTitleTextView);
            _liftTextView = itemView.FindViewById<TextView>(Resource.Id.liftTextView);
            _deliveryDetailsTextView = itemView.FindViewById<TextView>(Resource.Id.deliveryDetailsTextView);
            _categoryContainer = itemView.FindViewById<ViewGroup>(Resource.Id.categoryContainer);
            InitResources();
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<FilledDeliveryCategoryItemViewModel>, FilledDeliveryCategoryItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView).To(vm => vm.Title);
            itemSet.Bind(_categoryContainer).For(v => v.BindClick()).To(vm => vm.EditCommand);

            itemSet.Bind(_deliveryTypeTextView).To(vm => vm.DeliveryType);
            // delivery address
            itemSet.Bind(_addressTitleTextView).ToLocalizationId("TransportAddressTitle");
            // The header stays visible and only changes color with IsAddressFilled, while the
            // address line below it hides when that flag is false.
            itemSet.Bind(_addressTitleTextView).For(v => v.BindTextColor())
                .To(vm => vm.IsAddressFilled)
                .WithBoolConversion(Resource.Color.tertiary.GetColor(),
                    Resource.Color.secondary.GetColor());
            itemSet.Bind(_addressTextView).To(vm => vm.DeliveryAddress);
            itemSet.Bind(_addressTextView).For(v => v.BindVisible()).To(vm => vm.IsAddressFilled);
            // lift
            itemSet.Bind(_liftTitleTextView).ToLocalizationId("TransportLiftTitle");
            // The lift header follows HasLift, but the lift text follows IsLiftFilled, so a lift
            // with no info shows only its header in the not-filled color.
            itemSet.Bind(_liftTitleTextView).For(v => v.BindVisible()).To(vm => vm.HasLift);
            itemSet.Bind(_liftTitleTextView).For(v => v.BindTextColor())
                .To(vm => vm.IsLiftFilled)
                .WithBoolConversion(Resource.Color.tertiary.GetColor(),
                    Resource.Color.secondary.GetColor());
            itemSet.Bind(_liftTextView).To(vm => vm.LiftInfo);
            itemSet.Bind(_liftTextView).For(v => v.BindVisible()).To(vm => vm.IsLiftFilled);
            // groups
            itemSet.Bind(_deliveryDetailsTextView).For(v => v.BindTextFormatted()).To(vm => vm.DeliveryDetails)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _deliveryDetailsTextAppearanceSpan });
            
        }

        /// <summary>
        /// Builds the delivery-details span from app-wide resources, using the application context
        /// instead of the item view.
        /// </summary>
        private void InitResources()
        {
            // GetDimension returns pixels as a float, and the cast truncates it, so a dimension of
            // 14.7px becomes a 14px text size.
            int deliveryGroupTextSize = (int)Application.Context.Resources.GetDimension(Resource.Dimension.delivery_group_text_size);
            // Sets the Roboto font at normal weight and a single-state secondary color, and passes
            // null for link colors.
            _deliveryDetailsTextAppearanceSpan =
                new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal,
                    deliveryGroupTextSize,
                    ColorStateList.ValueOf(Resource.Color.secondary.GetColor()), null);
        }
    }
}
