/*
 * Screen that lists the history of price tag documents, page by page, with removable items, a back
 * button and an empty-state title. The generic base class takes the document entity, sync facade,
 * filter and sort state, screen and item view models, and action type. This class adds only a back
 * button and the list and empty-view bindings. InitView has to run before CreateBindings, because
 * the back button it finds is bound there.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Droid.Adapters;
using Assistant.Droid.Extensions;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Droid.Views.Fragments.TradeDocuments;
using Assistant.Droid.ViewHolders.PriceTags;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.PriceTags.Filtering;
using Assistant.ViewModel.PriceTags.Sorting;
using Assistant.ViewModel.PriceTags;
using Java.Interop;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Resource = Assistant.Droid.Resource;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.Views.Fragments.PriceTags
{
    [MvxFragmentPresentation(
        FragmentHostViewType = typeof(MoreFragment), FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true, AddFragment = false)]
    [Register("PriceTagsHistoryFragment")]
    public class PriceTagsHistoryFragment : RemovableDocumentsItemsFragment<DocumentItemEntity<ActionType>, IPriceLabelDocumentsSyncFacade,
        PriceTagsFilteringStateViewModel, PriceTagsSortStateViewModel, PriceTagsHistoryViewModel, PriceTagsHistoryItemViewModel, ActionType>
    {
        /// <summary>
        /// Stays null until InitView runs.
        /// </summary>
        private ImageButton _backImageButton;

        public PriceTagsHistoryFragment()
            : base(Resource.Layout.fragment_price_tags_history)
        {
        }

        protected override void InitView()
        {
            base.InitView();
            // Looked up after the base has finished its own setup, inside this fragment's inflated
            // layout.
            _backImageButton = View.FindViewById<ImageButton>(Resource.Id.backImageButton);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<PriceTagsHistoryViewModel>, PriceTagsHistoryViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            // With no For clause, the button's default click binding runs CloseCommand.
            bindingSet.Bind(_backImageButton).To(vm => vm.CloseCommand);
            // Builds the list adapter so that every PriceTagsHistoryItemViewModel is drawn with
            // the price_tags_history_item layout through PriceTagsHistoryViewHolder. Its items
            // come from the paginated collection, not from a flat list.
            bindingSet.Bind(RecyclerView.BindItem<EndlessRecyclerViewBindableAdapter, PriceTagsHistoryItemViewModel, PriceTagsHistoryViewHolder>(BindingContext,
                Resource.Layout.price_tags_history_item)).For(v => v.ItemsSource).To(vm => vm.PaginatedItemsCollection);

            // The empty view reuses the trade documents empty-list title key, so it shows the same
            // localized text as that screen.
            bindingSet.Bind(EmptyView)
                .For(v => v.Title)
                .ToLocalizationId("TradeDocumentsListEmptyScreenTitle");
        }
    }
}
