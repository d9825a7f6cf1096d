/*
 * Binds the documents-selection row of a transport document form to its
 * DocumentsSelectionSectionViewModel. InitView finds the title, weight badge and counter views and
 * loads two text colours. CreateBindingSet then uses those views and colours, so InitView has to
 * run first. A tap anywhere on the row runs SelectDocumentsCommand, and the title colour follows
 * CanSelect.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Extensions;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating
{
    public class DocumentsSelectionViewHolder : BindableViewHolder<DocumentsSelectionSectionViewModel>
    {
        /// <summary>
        /// Title colours for CanSelect true and false, filled by InitResources.
        /// </summary>
        private Android.Graphics.Color _sortEnabledColor;
        private Android.Graphics.Color _sortDisabledColor;
        private TextView _titleTextView;
        private TextView _weightBadgeView;
        private TextView _selectedCounterTextView;
        
        public DocumentsSelectionViewHolder(
            IntPtr handle, 
            Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public DocumentsSelectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }
        
        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.viewCustomerDocumentsTitleTextView);
            _weightBadgeView = itemView.FindViewById<TextView>(Resource.Id.viewCustomerDocumentsWeightBadgeTextView);
            _selectedCounterTextView = itemView.FindViewById<TextView>(Resource.Id.viewCustomerDocumentsCounterTextView);
            // Colours are loaded here, before CreateBindingSet passes them to WithBoolConversion.
            // Color is a struct, so its values are copied at that point, and later changes to
            // these fields would not reach the binding.
            InitResources();
        }

        protected override void CreateBindingSet(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BindableViewHolder<DocumentsSelectionSectionViewModel>, DocumentsSelectionSectionViewModel> itemSet)
        {
            // The whole item view is bound for clicks, so a tap anywhere on the row runs
            // SelectDocumentsCommand, not only a tap on the title.
            itemSet.Bind(ItemView)
                .For(v => v.BindClick())
                .To(vm => vm.SelectDocumentsCommand);
            itemSet.Bind(_titleTextView)
                .ToLocalizationId("TransportDocumentsAddDocumentTitle");
            // When CanSelect is true the title uses black_text_primary, and when it is false it
            // uses the disabled variant.
            itemSet.Bind(_titleTextView)
                .For(v => v.BindTextColor())
                .To(vm => vm.CanSelect)
                .WithBoolConversion(_sortEnabledColor, _sortDisabledColor);
            itemSet.Bind(_weightBadgeView)
                .For(v => v.Text)
                .ToLocalizationId("TransportDocumentsWeightVolumeTitle");
            itemSet.Bind(_weightBadgeView)
                .For(v => v.BindVisible())
                .To(vm => vm.HasUnweightedItems);
            itemSet.Bind(_selectedCounterTextView)
                .For(v => v.Text)
                .To(vm => vm.DocumentsCount);
            // The counter's text and its visibility both come from DocumentsCount, with visibility
            // passed through NullToBoolConverter.
            itemSet.Bind(_selectedCounterTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.DocumentsCount)
                .WithConversion<NullToBoolConverter>();
        }
        
        /// <summary>
        /// Resolves the two colour resource ids to colour values through the GetColor extension.
        /// </summary>
        private void InitResources()
        {
            _sortEnabledColor = Resource.Color.black_text_primary.GetColor();
            _sortDisabledColor = Resource.Color.black_text_primary_disable.GetColor();
        }
    }
}
