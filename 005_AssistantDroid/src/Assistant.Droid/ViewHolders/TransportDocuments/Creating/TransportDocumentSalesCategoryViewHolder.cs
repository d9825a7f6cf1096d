/*
 * Binds the sales category row of the transport document creation list to a
 * DocumentsSelectionSectionViewModel. The title and description come from fixed localization ids
 * rather than view model properties. CanSelect picks the description color and the container
 * background tint from pairs of color resources. Tapping the container runs
 * SelectDocumentsCommand, and a counter shows DocumentsCount, with its visibility tied to whether
 * that count is null. CreateBindingSet uses the four views found in InitView, so InitView has to
 * run first.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Bindings;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating
{
    public class TransportDocumentsSalesCategoryViewHolder : BindableViewHolder<DocumentsSelectionSectionViewModel>
    {
        private TextView _titleTextVIew;
        private TextView _descriptionTextVIew;
        private TextView _counterTextVIew;
        private LinearLayout _categoryContainer;

        public TransportDocumentsSalesCategoryViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public TransportDocumentsSalesCategoryViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _titleTextVIew = itemView.FindViewById<TextView>(Resource.Id.textView_title);
            _descriptionTextVIew = itemView.FindViewById<TextView>(Resource.Id.textView_description);
            _counterTextVIew = itemView.FindViewById<TextView>(Resource.Id.textView_counter);
            _categoryContainer = itemView.FindViewById<LinearLayout>(Resource.Id.container_categoryContainer);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<DocumentsSelectionSectionViewModel>, DocumentsSelectionSectionViewModel> itemSet)
        {
            // The title and description text are bound to localization ids, not to properties of
            // the item view model.
            itemSet.Bind(_titleTextVIew)
                .ToLocalizationId("TransportDocumentsSalesCategoryTitle");
            itemSet.Bind(_descriptionTextVIew)
                .ToLocalizationId("TransportDocumentsAddDocumentTitle");
            // The description has two bindings: its text comes from the localization id above and
            // its color from CanSelect.
            itemSet.Bind(_descriptionTextVIew)
                .For(v => v.BindTextColor())
                .To(vm => vm.CanSelect)
                .WithBoolConversion(Resource.Color.tertiary.GetColor(), Resource.Color.secondary.GetColor());
            // The click binding is on the container, so the whole category block is the tap target
            // for the selection command.
            itemSet.Bind(_categoryContainer)
                .For(v => v.BindClick())
                .To(vm => vm.SelectDocumentsCommand);
            // CanSelect also drives this background tint, so the text color and the background
            // change together.
            itemSet.Bind(_categoryContainer)
                .For(v => v.BindBackgroundTint())
                .To(vm => vm.CanSelect)
                .WithBoolConversion(Resource.Color.transport_dokuments_category_active_background.GetColor(), Resource.Color.transport_dokuments_category_not_active_background.GetColor());
            // DocumentsCount feeds both the counter text and, through NullToBoolConverter, the
            // counter's visibility, which is derived from whether the count is null.
            itemSet.Bind(_counterTextVIew)
                .To(vm => vm.DocumentsCount);
            itemSet.Bind(_counterTextVIew)
                .For(v => v.BindVisible())
                .To(vm => vm.DocumentsCount)
                .WithConversion<NullToBoolConverter>();
        }
    }
}
