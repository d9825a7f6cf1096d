/*
 * Binds the customer-agent section of a transport document form to its
 * CustomerAgentSectionViewModel. InitView looks up each child view once and keeps it in a field,
 * and CreateBindingSet then wires those fields to view-model properties and commands, so the
 * lookups have to happen before the bindings are built. The IsSelected value switches the item
 * between a search mode (phone entry, scan button, agent search) and a preview of the chosen
 * agent. GetDrawable supplies the phone field's border for the validity flag.
 */
using System;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content.Resources;
using Assistant.Droid.Views.Controls;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using R = Assistant.Droid.Resource;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating
{
    public class CustomerAgentViewHolder : BindableViewHolder<CustomerAgentSectionViewModel>
    {
        /// <summary>
        /// Child views of the item layout, assigned in InitView; every binding in CreateBindingSet
        /// targets one of these fields.
        /// </summary>
        private TextView _titleTextView;
        private TextView _phoneTitleTextView;
        private ConstraintLayout _searchContainer;
        private ConstraintLayout _agentInfoContainer;
        private AssistantPhoneView _phoneView;
        private TextView _invalidPhoneTextView;
        private ImageButton _scanButton;
        private TextView _orTextView;
        private TextView _agentTitleTextView;
        private EditText _agentSearchEditText;
        private ImageButton _searchButton;
        private TextView _clientTypeTextView;
        private TextView _clientNameTextView;
        private TextView _clientEdrpouTextView;
        private TextView _clientInnTextView;
        private TextView _clientPhonesTextView;
        private ImageButton _editButton;
        private View _loadingView;
        private TextView _previewPhoneTitleTextView;
        
        /// <summary>
        /// Runtime constructor that hands the JNI handle and ownership to the base and does nothing
        /// else here.
        /// </summary>
        public CustomerAgentViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public CustomerAgentViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        /// <summary>
        /// Resolves each child by its layout id; FindViewById returns null when the id is not in
        /// the inflated layout, and that null field would then be handed to its binding in
        /// CreateBindingSet.
        /// </summary>
        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(R.Id.viewCustomerAgentsDocumentsTitleTextView);
            _phoneTitleTextView = itemView.FindViewById<TextView>(R.Id.viewCustomerAgentsDocumentsPhonesTitleTextView);
            _searchContainer = itemView.FindViewById<ConstraintLayout>(R.Id
                .viewCustomerAgentsDocumentsSearchContainer);
            _agentInfoContainer = itemView.FindViewById<ConstraintLayout>(R.Id
                .viewCustomerAgentsDocumentsAgentInfoContainer);
            // CreateBindingSet reads PhoneNumberEditText from this control, so this lookup must
            // succeed before the bindings are created.
            _phoneView = itemView.FindViewById<AssistantPhoneView>(R.Id.viewCustomerAgentsDocumentsPhoneView);
            _invalidPhoneTextView = itemView.FindViewById<TextView>(R.Id
                .viewCustomerAgentsDocumentsInvalidPhoneTextView);
            _scanButton = itemView.FindViewById<ImageButton>(R.Id.viewCustomerAgentsDocumentsScanButton);
            _orTextView = itemView.FindViewById<TextView>(R.Id.viewCustomerAgentsDocumentsOrTextView);
            _agentTitleTextView = itemView.FindViewById<TextView>(R.Id.viewCustomerAgentsDocumentsAgentTitleTextView);
            _agentSearchEditText = itemView.FindViewById<EditText>(R.Id.viewCustomerAgentsDocumentsSearchEditText);
            _searchButton = itemView.FindViewById<ImageButton>(R.Id.viewCustomerAgentsDocumentsSearchButton);
            _clientTypeTextView = itemView.FindViewById<TextView>(R.Id.viewCustomerAgentsDocumentsClientTypeTextView);
            _clientNameTextView = itemView.FindViewById<TextView>(R.Id.viewCustomerAgentsDocumentsClientNameTextView);
            _clientEdrpouTextView =
                itemView.FindViewById<TextView>(R.Id.viewCustomerAgentsDocumentsClientEdrpouTextView);
            _clientInnTextView = itemView.FindViewById<TextView>(R.Id.viewCustomerAgentsDocumentsClientInnTextView);
            _clientPhonesTextView = itemView.FindViewById<TextView>(R.Id.viewCustomerAgentsDocumentsClientPhonesTextView);
            _editButton = itemView.FindViewById<ImageButton>(R.Id.viewCustomerAgentsDocumentsEditButton);
            _loadingView = itemView.FindViewById<View>(R.Id.viewCustomerAgentsDocumentsLoadingView);
            _previewPhoneTitleTextView = itemView.FindViewById<TextView>(R.Id
                .viewCustomerAgentsDocumentsClientPhoneNumberTitleTextView);
        }
        
        protected override void CreateBindingSet(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BindableViewHolder<CustomerAgentSectionViewModel>, CustomerAgentSectionViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView)
                .ToLocalizationId("TransportDocumentsClientAgentTitle");
            itemSet.Bind(_phoneTitleTextView)
                .ToLocalizationId("DocumentClientPhone");
            // _searchContainer is hidden and _agentInfoContainer shown by the same IsSelected
            // value, so only one is visible at a time: false shows the search inputs, true shows
            // the selected agent's details.
            itemSet.Bind(_searchContainer)
                .For(v => v.BindHidden())
                .To(vm => vm.IsSelected);
            itemSet.Bind(_agentInfoContainer)
                .For(v => v.BindVisible())
                .To(vm => vm.IsSelected);
            // One-way conversion from IsNumberInvalid to a background: true gives the
            // invalid_contour drawable, false the normal edit_text_frame. The null second argument
            // supplies no back-conversion.
            itemSet.Bind(_phoneView)
                .For(v => v.Background)
                .To(vm => vm.IsNumberInvalid)
                .WithConversion(
                    (bool value) => GetDrawable(value),
                    null);
            itemSet.Bind(_phoneView.PhoneNumberEditText)
                .To(vm => vm.EnteredPhoneNumber);
            
            itemSet.Bind(_invalidPhoneTextView)
                .To(vm => vm.InvalidPhoneMessage);
            // Uses the same IsNumberInvalid flag as the phone border above, so the error message
            // and the invalid contour appear and disappear together.
            itemSet.Bind(_invalidPhoneTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.IsNumberInvalid);
            itemSet.Bind(_scanButton)
                .To(vm => vm.ScanForCustomerCommand);
            itemSet.Bind(_orTextView)
                .ToLocalizationId("AppOr");
            itemSet.Bind(_agentTitleTextView)
                .ToLocalizationId("TransportDocumentsAgentTitle");
            // The search field shows the chosen agent's name as text, and a tap on it runs
            // SelectAgentCommand. That is the same command as _searchButton, so both start the
            // same selection.
            itemSet.Bind(_agentSearchEditText)
                .To(vm => vm.AgentNameStringPresentation);
            itemSet.Bind(_agentSearchEditText)
                .For(v => v.BindClick())
                .To(vm => vm.SelectAgentCommand);
            itemSet.Bind(_searchButton)
                .To(vm => vm.SelectAgentCommand);
            itemSet.Bind(_clientTypeTextView)
                .To(vm => vm.ClientTypeStringPresentation);
            itemSet.Bind(_clientNameTextView)
                .To(vm => vm.ClientNameStringPresentation);
            itemSet.Bind(_clientEdrpouTextView)
                .To(vm => vm.AgentEdrpou);
            // The EDRPOU and INN rows get their visibility from SelectedAgentId through
            // NullToBoolConverter, not from AgentEdrpou or AgentInn themselves.
            itemSet.Bind(_clientEdrpouTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.SelectedAgentId)
                .WithConversion<NullToBoolConverter>();
            itemSet.Bind(_clientInnTextView)
                .To(vm => vm.AgentInn);
            itemSet.Bind(_clientInnTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.SelectedAgentId)
                .WithConversion<NullToBoolConverter>();
            itemSet.Bind(_clientPhonesTextView)
                .To(vm => vm.ClientPhones);
            // Unlike the two rows above, the phones row's visibility is driven by its own bound
            // value, ClientPhones.
            itemSet.Bind(_clientPhonesTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.ClientPhones)
                .WithConversion<NullToBoolConverter>();
            // The edit button on the preview runs ResetSelectedCommand.
            itemSet.Bind(_editButton)
                .To(vm => vm.ResetSelectedCommand);
            itemSet.Bind(_loadingView)
                .For(v => v.BindVisible())
                .To(vm => vm.IsLoading);
            itemSet.Bind(_previewPhoneTitleTextView)
                .ToLocalizationId("AppPhone");
        }
        
        /// <summary>
        /// Chooses the phone field background for the validity flag passed in by the conversion in
        /// CreateBindingSet.
        /// </summary>
        private Drawable GetDrawable(bool invalid)
        {
            int backgroundResId = invalid ? R.Drawable.invalid_contour : R.Drawable.edit_text_frame;
            // The null-conditional chain passes null resources when the item view or its context
            // is missing. The final null argument resolves the drawable with no theme.
            return ResourcesCompat.GetDrawable(ItemView?.Context?.Resources, backgroundResId, null);
        }
    }
}
