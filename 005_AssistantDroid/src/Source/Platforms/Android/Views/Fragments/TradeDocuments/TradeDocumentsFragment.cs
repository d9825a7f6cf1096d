/*
 * Tab page that lists trade documents inside the tabs root screen; its tab title comes from a
 * localization key. The removable-documents base class supplies the recycler view, the empty view
 * and the shared bindings. This class adds an item adapter bound to the paginated collection and
 * sets the empty-screen title.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Droid.Adapters;
using Assistant.Droid.ViewHolders.TradeDocuments;
using Assistant.Extensions;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Facades;
using Assistant.ViewModel;
using Assistant.ViewModel.Documents;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Editing;
using Assistant.ViewModel.Documents.Filtering;
using Assistant.ViewModel.Documents.Sorting;
using Assistant.ViewModel.Documents.Validating;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.Views.Fragments.TradeDocuments
{
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.tab_layout,
        ViewPagerResourceId = Resource.Id.viewpager_fragment_container,
        Title = "DocsText",
        ActivityHostViewModelType = typeof(TabsRootViewModel),
        Tag = nameof(TradeDocumentsFragment),
        ViewModelType = typeof(TradeDocumentsViewModel),
        ViewType = typeof(TradeDocumentsFragment),
        IsCacheableFragment = true,
        AddFragment = true)]
    [Register(nameof(TradeDocumentsFragment))]
    public class TradeDocumentsFragment : RemovableDocumentsItemsFragment<DocumentItemEntity<ActionType>, ITradeDocumentsSyncFacade, TradeDocumentsFilteringStateViewModel, TradeDocumentsSortStateViewModel, TradeDocumentsViewModel, TradeDocumentItemBaseViewModel, ActionType>
    {
        public TradeDocumentsFragment() : base(Resource.Layout.trade_documents_fragment)
        {
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TradeDocumentsViewModel>, TradeDocumentsViewModel> bindingSet)
        {
            // Runs the shared list bindings from the base class before the bindings for this list
            // are added.
            base.CreateBindings(bindingSet);

            // The adapter is bound to the paginated collection rather than to a full list. Every
            // item, whatever subtype of TradeDocumentItemBaseViewModel it is, uses the same layout
            // and view holder.
            bindingSet
                .Bind(RecyclerView.BindItem<EndlessRecyclerViewBindableAdapter, TradeDocumentItemBaseViewModel, TradeDocumentViewHolder>(BindingContext, Resource.Layout.trade_document_item_view))
                .For(v => v.ItemsSource)
                .To(vm => vm.PaginatedItemsCollection);

            // The empty view's title is a localized string, so it follows the app language rather
            // than a fixed text.
            bindingSet.Bind(EmptyView)
                .For(v => v.Title)
                .ToLocalizationId("TradeDocumentsListEmptyScreenTitle");
        }
    }
}
