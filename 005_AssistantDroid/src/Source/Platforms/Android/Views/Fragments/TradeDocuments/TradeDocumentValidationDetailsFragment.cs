/*
 * Shows a dialog for one trade document's validation results, with a formatted title, a list of
 * entries, and close and apply buttons wired to view-model commands. InitView looks up the views,
 * builds the title text style and sets the list's layout manager. CreateBindings then binds these
 * views, so the text style must already exist by then, because it is handed to the title
 * converter. The list mixes two kinds of item, each with its own layout and view holder.
 */
using Android.Graphics;
using Android.Text.Style;
using Android.Util;
using Android.Widget;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.Validating;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Validating;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Views.Fragments;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace Assistant.Droid.Views.Fragments.TradeDocuments
{
    [MvxDialogFragmentPresentation(FragmentContentId = Resource.Id.navigation_host_container)]
    public class TradeDocumentValidationDetailsFragment : BaseDialogFragment<TradeDocumentValidationDetailsViewModel>
    {
        TextView _titleTextView;
        MvxRecyclerView _recyclerView;
        ImageButton _closeButton;
        Button _applyButton;

        /// <summary>
        /// Text style handed to the title converter as its parameter; it is created in
        /// InitResources and stays null until then.
        /// </summary>
        private TextAppearanceSpan _documentNameSpan;

        public TradeDocumentValidationDetailsFragment() : base(Resource.Layout.trade_document_validation_details_fragment)
        {
        }

        protected override void InitView()
        {
            base.InitView();

            _titleTextView = View.FindViewById<TextView>(Resource.Id.titleTextView);
            _recyclerView = View.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _closeButton = View.FindViewById<ImageButton>(Resource.Id.closeButton);
            _applyButton = View.FindViewById<Button>(Resource.Id.applyButton);

            // Must run before CreateBindings, because the title binding takes _documentNameSpan at
            // the moment the binding is built.
            InitResources();

            // Sets the list's layout manager, which CreateBindings does not do.
            SetupRecyclerView(_recyclerView);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TradeDocumentValidationDetailsViewModel>, TradeDocumentValidationDetailsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(_closeButton).To(vm => vm.CloseCommand);

            bindingSet.Bind(_applyButton).For(v => v.BindText()).ToLocalizationId("AppApply");

            bindingSet.Bind(_applyButton).To(vm => vm.ApplyCommand);

            // The plain Title string is turned into spannable text by the converter, using the
            // span passed as the conversion parameter.
            bindingSet.Bind(_titleTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.Title)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentNameSpan });

            // One adapter serves two item view-model types: document entries use the validation
            // details item layout and info entries use the info item layout, each with its own
            // view holder.
            bindingSet
                .Bind(_recyclerView
                    .BindMultiItems<RecyclerViewBindableAdapter, TradeDocumentValidationDetailsItemViewModel, TradeDocumentValidationDetailsItemViewHolder>(BindingContext, Resource.Layout.trade_document_validation_details_item_view)
                    .BindItem<ValidationDetailsInfoItemViewModel, ValidationDetailsInfoItemViewHolder>(Resource.Layout.validation_details_info_item_view))
                .For(v => v.ItemsSource)
                .To(vm => vm.ItemsCollection);
        }

        private void SetupRecyclerView(MvxRecyclerView recyclerView)
        {
            var mLayoutManager = new DisabledItemsAnimationLinearLayoutManager(recyclerView.Context);
            recyclerView.SetLayoutManager(mLayoutManager);
        }

        void InitResources()
        {
            // Bold medium-font appearance at the size read from the font_size_16 dimension; the
            // two null arguments leave the text colour and link colour unset.
            _documentNameSpan = new TextAppearanceSpan("@font/roboto_medium", TypefaceStyle.Bold, Resource.Dimension.font_size_16.GetIntDimen(), null, null);
        }
    }
}
