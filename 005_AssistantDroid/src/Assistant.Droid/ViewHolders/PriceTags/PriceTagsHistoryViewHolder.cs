/*
 * Extends the shared document row holder for price-tag history entries with a status label. Both
 * overrides call the base first, so the inherited views and bindings are set up. They then add the
 * status text view and bind its text and its background to the item's Status.
 */
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.PriceTags;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;

namespace Assistant.Droid.ViewHolders.PriceTags
{
    public class PriceTagsHistoryViewHolder : DocumentBindableViewHolderBase<DocumentItemEntity<ActionType>, PriceTagsHistoryItemViewModel, ActionType>
    {
        TextView _statusTextView;

        public PriceTagsHistoryViewHolder(nint handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public PriceTagsHistoryViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            base.InitView(itemView);
            _statusTextView = itemView.FindViewById<TextView>(Resource.Id.text_status);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<PriceTagsHistoryItemViewModel>, PriceTagsHistoryItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);

            // OneTime mode sets the label once from Status when it is bound; a later change to
            // Status does not update its text or colour. The text comes from a string-presentation
            // converter, and the background comes from a colour converter applied to the same enum
            // value.
            itemSet.Bind(_statusTextView)
                .For(v => v.Text)
                .Mode(MvvmCross.Binding.MvxBindingMode.OneTime)
                .To(vm => vm.Status)
                .WithConversion<EnumToStringPresentationConverter>();

            itemSet.Bind(_statusTextView)
                .For(v => v.BindBackgroundColor())
                .Mode(MvvmCross.Binding.MvxBindingMode.OneTime)
                .To(vm => vm.Status)
                .WithConversion<EnumToColorConverter>();
        }
    }
}
