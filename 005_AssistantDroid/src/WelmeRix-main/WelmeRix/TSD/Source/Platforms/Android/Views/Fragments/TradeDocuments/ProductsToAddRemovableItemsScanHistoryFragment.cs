/*
 * Scan history screen for choosing products to add to a document; it opens from the product scan
 * search and is added to the back stack. Long-pressing an entry toggles its selection. While
 * selection mode is on, the bottom bar shows the selected count and an add-to-document button.
 * OnOptionsItemSelected sends menu items to commands. Some of these reach the fragment through
 * properties bound in CreateBindings, so those menu items work only after the bindings exist. The
 * list mixes scan entries with date title rows.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Adapters;
using Assistant.Droid.ViewHolders;
using Assistant.Droid.ViewHolders.Scan;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Droid.Views.Fragments.ProductDetails;
using Assistant.Extensions;
using Assistant.ViewModel;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Editing;
using Assistant.ViewModel.Scan.Items;
using RENRILIO.Commands;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Google.Android.Material.BottomAppBar;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.Views.Fragments.TradeDocuments
{
    [MvxFragmentPresentation(FragmentHostViewType = typeof(SearchProductsByScanFragment), FragmentContentId = Resource.Id.navigation_host_container, AddToBackStack = true, AddFragment = false)]
    [Register(nameof(ProductsToAddRemovableItemsScanHistoryFragment))]
    public class ProductsToAddRemovableItemsScanHistoryFragment : RemovableItemsScanHistoryBaseFragment<ProductsToAddScanHistoryViewModel, SelectableScanHistoryItemViewModel, SelectableScanHistoryItemViewModel>, IMenuItemOnMenuItemClickListener
    {
        Button _addToDocumentButton;
        /// <summary>
        /// Filled by a binding to the view model's command of the same name; null until
        /// CreateBindings has run.
        /// </summary>
        public ISafeCommand SelectAllCommand { get; set; }

        public ISafeAsyncCommand DeleteSelectedHistoryItemsCommand { get; set; }

        public ISafeCommand CancelSelectionCommand { get; set; }
        public ProductsToAddRemovableItemsScanHistoryFragment() : base(Resource.Layout.scan_history_fragment)
        {
        }

        /// <summary>
        /// Maps menu item ids to commands and returns true when it handles one; unknown ids go to
        /// the base handler. The two delete commands are started without waiting for them to
        /// finish, and false is passed as their argument.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.deleteAll:
                    ViewModel.DeleteAllCommand.ExecuteAsync(false);
                    break;
                case Resource.Id.deleteItem:
                    ViewModel.DeleteSelectedHistoryItemsCommand.ExecuteAsync(false);
                    break;
                case Resource.Id.selectAll:
                    // SelectAllCommand and CancelSelectionCommand are the properties bound on this
                    // fragment, not read from ViewModel.
                    SelectAllCommand.Execute();
                    break;
                case Resource.Id.unsell:
                    CancelSelectionCommand.Execute();
                    break;
                default:
                    return base.OnOptionsItemSelected(item);
            }
            return true;
        }

        protected override void InitView()
        {
            base.InitView();
            // The base InitView runs first, so View and the inherited views are ready before this
            // extra button is looked up.
            _addToDocumentButton = View.FindViewById<Button>(Resource.Id.addToDocumentButton);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<ProductsToAddScanHistoryViewModel>, ProductsToAddScanHistoryViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Scan entries and date header rows share one adapter, and each type has its own
            // layout and view holder.
            bindingSet
                .Bind(RecyclerView
                    .BindMultiItems<SwipeableSingleSelectionRecyclerAdapter<SelectableScanHistoryItemViewModel>, SelectableScanHistoryItemViewModel, SelectableScanHistoryViewHolder>(BindingContext, Resource.Layout.selectable_scan_history_item_view)
                    .BindItem<DateTitleItemViewModel, DateTitleViewHolder>(Resource.Layout.date_title_item_view))
                .For(v => v.ItemsSource)
                .To(vm => vm.ItemsCollection);

            // A long click on an item toggles its selection instead of opening it.
            bindingSet.Bind(RecyclerView.Adapter)
                .For(v => v.ItemLongClick)
                .To(vm => vm.ToggleItemSelectionCommand);

            bindingSet.Bind(BackButtonFromMenuImageButton)
                .To(vm => vm.CancelSelectionCommand);

            // The remove-all button and the empty view follow the collection's emptiness in
            // opposite ways, so exactly one of them is visible at a time.
            bindingSet.Bind(RemoveAllButton)
                .For(v => v.BindVisible())
                .To(vm => vm.ItemsCollection.IsNotEmpty);

            bindingSet.Bind(EmptyView)
                .For(v => v.BindVisible())
                .To(vm => vm.ItemsCollection.IsEmpty);

            bindingSet.Bind(BottomAppBar)
                .For(v => v.BindVisible())
                .To(vm => vm.IsSelectionMode);

            bindingSet.Bind(SelectedItemsCountTextView)
                .To(vm => vm.SelectedItemsCount);

            bindingSet.Bind(_addToDocumentButton)
                .To(vm => vm.AddSelectedItemsToDocumentCommand);

            bindingSet.Bind(_addToDocumentButton)
                .For(v => v.BindText())
                .ToLocalizationId("AddToDocumentTitle");

            // Binding the fragment itself to these commands is what gives OnOptionsItemSelected
            // the commands it calls.
            bindingSet
                .Bind(this)
                .For(v => v.DeleteSelectedHistoryItemsCommand)
                .To(vm => vm.DeleteSelectedHistoryItemsCommand);

            bindingSet
                .Bind(this)
                .For(v => v.SelectAllCommand)
                .To(vm => vm.SelectAllCommand);

            bindingSet
                .Bind(this)
                .For(v => v.CancelSelectionCommand)
                .To(vm => vm.CancelSelectionCommand);
        }
    }
}
