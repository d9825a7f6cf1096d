/*
 * Screen listing transport documents, opened from MoreFragment and added to the back stack, with
 * its own title and back button. It reuses the removable-documents list base together with the
 * trade documents filter and sort state types. The paginated collection is shown through the trade
 * document item layout with a transport-specific view holder. InitView finds the title and back
 * button after the base has set up the shared views, and CreateBindings then wires them.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Droid.Adapters;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.TransportDocuments;
using Assistant.Droid.Views.Controls;
using Assistant.Extensions;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Facades;
using Assistant.ViewModel;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Filtering;
using Assistant.ViewModel.Documents.Sorting;
using Assistant.ViewModel.TransportDocuments;
using Assistant.ViewModel.TransportDocuments.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.Views.Fragments.TransportDocuments
{
    [MvxFragmentPresentation(FragmentHostViewType = typeof(MoreFragment), FragmentContentId = Resource.Id.navigation_host_container, AddToBackStack = true, AddFragment = false)]
    [Register(nameof(TransportDocumentsFragment))]
    public class TransportDocumentsFragment : RemovableDocumentsItemsFragment<DocumentItemEntity<ActionType>, ITransportDocumentsSyncFacade, TradeDocumentsFilteringStateViewModel, TradeDocumentsSortStateViewModel, TransportDocumentsViewModel, TransportDocumentItemViewModel, ActionType>
    {
        TextView _titleTextView;
        ImageButton _backButton;

        public TransportDocumentsFragment() : base(Resource.Layout.transport_documents_fragment)
        {
        }

        protected override void InitView()
        {
            // The base InitView must run first, so View and the inherited RecyclerView and
            // EmptyView exist before the extra lookups here and the bindings later.
            base.InitView();

            _titleTextView = View.FindViewById<TextView>(Resource.Id.titleTextView);
            _backButton = View.FindViewById<ImageButton>(Resource.Id.backButton);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TransportDocumentsViewModel>, TransportDocumentsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The back button closes this screen through the view model's CloseCommand.
            bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);
            // With no For(), the localized title is bound to the text view's default binding
            // target, its text.
            bindingSet.Bind(_titleTextView).ToLocalizationId("AppTransportDocumentsTitle");

            // Items use the trade document item layout, paired with the transport view holder, and
            // are fed from the paginated collection.
            bindingSet
                .Bind(RecyclerView.BindItem<EndlessRecyclerViewBindableAdapter, TransportDocumentItemViewModel, TransportDocumentViewHolder>(BindingContext, Resource.Layout.trade_document_item_view))
                .For(v => v.ItemsSource)
                .To(vm => vm.PaginatedItemsCollection);

            // The empty screen uses the same empty-title key as the trade documents list.
            bindingSet.Bind(EmptyView)
                .For(v => v.Title)
                .ToLocalizationId("TradeDocumentsListEmptyScreenTitle");
        }
    }
}
