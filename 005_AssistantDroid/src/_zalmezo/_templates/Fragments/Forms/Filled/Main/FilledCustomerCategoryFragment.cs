/*
 * Shows a filled customer section of a transport-document form as a clickable summary card, wiring
 * each label to the item view model through MvvmCross bindings. InitView looks up every child view
 * once and stores it in a field, and CreateBindingSet then binds those fields, so it depends on
 * InitView having run first. Customer and recipient header colors are driven by whether any of
 * their details are filled, and detail lines hide themselves when their data is missing.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating.Items.FilledSections;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating.FilledSections
{
    /// <summary>
    /// Recycler item holder for FilledCustomerCategoryItemViewModel that shows customer and
    /// recipient details.
    /// </summary>
    public class FilledCustomerCategoryViewHolder : BindableViewHolder<FilledCustomerCategoryItemViewModel>
    {
        private TextView _titleTextView;
        private TextView _customerTitleTextView;
        private TextView _customerNameTextView;
        private TextView _customerEdrpouTextView;
        private TextView _customerInnTextView;
        private TextView _customerPhonesTextView;
        private TextView _recepientTitleTextView;
        private TextView _recepientNameTextView;
        private TextView _recepientPhonesTextView;
        private ViewGroup _categoryContainer;

        /// <summary>
        /// JNI constructor that Xamarin.Android uses to wrap an existing Java peer; it adds nothing
        /// to the base.
        /// </summary>
        public FilledCustomerCategoryViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public FilledCustomerCategoryViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        /// <summary>
        /// Each lookup uses an id from the item layout; an id missing from that layout leaves its
        /// field null, and a binding to that field would then have no view.
        /// </summary>
        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            _customerTitleTextView = itemView.FindViewById<TextView>(Resource.Id.customerTitleTextView);
            _customerNameTextView = itemView.FindViewById<TextView>(Resource.Id.customerNameTextView);
            _customerEdrpouTextView = itemView.FindViewById<TextView>(Resource.Id.customerEdrpouTextView);
            _customerInnTextView = itemView.FindViewById<TextView>(Resource.Id.customerInnTextView);
            _customerPhonesTextView = itemView.FindViewById<TextView>(Resource.Id.customerPhonesTextView);
            _recepientTitleTextView = itemView.FindViewById<TextView>(Resource.Id.recepientTitleTextView);
            _recepientNameTextView = itemView.FindViewById<TextView>(Resource.Id.recepientNameTextView);
            _recepientPhonesTextView = itemView.FindViewById<TextView>(Resource.Id.recepientPhonesTextView);
            _categoryContainer = itemView.FindViewById<ViewGroup>(Resource.Id.categoryContainer);
            
        }

        /// <summary>
        /// Binds the title, the container click and all customer and recipient rows; re-binding to
        /// a new item refreshes every row from that item.
        /// </summary>
        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<FilledCustomerCategoryItemViewModel>, FilledCustomerCategoryItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView).To(vm => vm.Title);
            // A tap anywhere on the container runs EditCommand, so the whole card acts as the edit
            // button.
            itemSet.Bind(_categoryContainer).For(v => v.BindClick()).To(vm => vm.EditCommand);
            //Customer name and custometer type
            itemSet.Bind(_customerTitleTextView).To(vm => vm.ClientTypeStringPresentation);
            // Ors the two customer flags and maps the result to one of two colors, so the header
            // changes color once either the name or the phone is filled; for example, name false
            // and phone true give true, the same color as when both are filled.
            Assistant.Extensions.BindingDescriptionExtensions.WithBoolConversion(itemSet.Bind(_customerTitleTextView)
                .For(v => v.BindTextColor())
                .ByCombining(new MvvmCross.Binding.Combiners.MvxOrValueCombiner(),
                    vm => vm.IsCustomerNameFilled,
                    vm => vm.IsCustomerPhoneFilled),
                Resource.Color.tertiary.GetColor(),
                Resource.Color.secondary.GetColor());
            itemSet.Bind(_customerNameTextView).To(vm => vm.ClientNameStringPresentation);
            // The name line collapses when no name is filled, while the header above it stays
            // visible.
            itemSet.Bind(_customerNameTextView).For(v => v.BindVisible()).To(vm => vm.IsCustomerNameFilled);
            //Customer edrpou
            itemSet.Bind(_customerEdrpouTextView).To(vm => vm.AgentEdrpou);
            // The EDRPOU and INN lines appear only for agent customers and stay hidden for every
            // other client type.
            itemSet.Bind(_customerEdrpouTextView).For(v => v.BindVisible()).To(vm => vm.IsAgent);
            //Customer inn
            itemSet.Bind(_customerInnTextView).For(v => v.BindVisible()).To(vm => vm.IsAgent);
            itemSet.Bind(_customerInnTextView).To(vm => vm.AgentInn);
            itemSet.Bind(_customerInnTextView).For(v => v.BindVisible()).To(vm => vm.IsAgent);
            //Customer phones
            itemSet.Bind(_customerPhonesTextView).To(vm => vm.ClientPhones);
            // Phones show only when IsCustomerPhoneFilled is true, independently of the name line.
            itemSet.Bind(_customerPhonesTextView).For(v => v.BindVisible()).To(vm => vm.IsCustomerPhoneFilled);
            //Recepient name and phones
            itemSet.Bind(_recepientTitleTextView).ToLocalizationId("ClientReciever");
            // Same rule as the customer header: either recipient flag being true is enough to
            // switch the header color.
            Assistant.Extensions.BindingDescriptionExtensions.WithBoolConversion(itemSet.Bind(_recepientTitleTextView).For(v => v.BindTextColor()).ByCombining(new MvvmCross.Binding.Combiners.MvxOrValueCombiner(),
                    vm => vm.IsRecipientNameFilled,
                    vm => vm.IsRecipientPhoneFilled),
                Resource.Color.tertiary.GetColor(),
                Resource.Color.secondary.GetColor());
            itemSet.Bind(_recepientNameTextView).To(vm => vm.RecipientNameStringPresentation);
            itemSet.Bind(_recepientPhonesTextView).To(vm => vm.RecipientPhones);
            // Unlike the name line, the recipient phones collapse when no phone is filled.
            itemSet.Bind(_recepientPhonesTextView).For(v => v.BindVisible()).To(vm => vm.IsRecipientPhoneFilled);
        }
    }
}
