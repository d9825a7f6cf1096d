/*
 * Shows the scan history inside the scan screen's content frame as a paginated, pull-to-refresh
 * list of selectable items grouped under date titles. In selection mode it shows a bottom bar and
 * buttons that add the selected items to price tags or to the cart. InitView fills the view fields
 * that CreateBindings later binds to ScanHistoryViewModel commands and properties. Menu actions
 * call view model commands, and item-action requests from the view model come back through a
 * weakly subscribed interaction and appear as a snackbar.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Droid.Adapters;
using Assistant.Droid.Callbacks;
using Assistant.Droid.ViewHolders;
using Assistant.Droid.ViewHolders.Scan;
using Assistant.Droid.Views.Controls;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.InteractionRequests;
using Assistant.ViewModel;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Scan;
using Assistant.ViewModel.Scan.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.BottomAppBar;
using Google.Android.Material.Button;
using Google.Android.Material.Snackbar;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using RENRILIO.Collections;
using RENRILIO.ViewModel;

namespace Assistant.Droid.Views.Fragments.Scan
{
    /// <summary>
    /// Replaces the content of ScanFragment's content_frame rather than adding on top, and goes on
    /// the back stack so Back returns to the previous content.
    /// </summary>
    [MvxFragmentPresentation(
        FragmentHostViewType = typeof(ScanFragment),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true,
        AddFragment = false
    )]
    [Register(nameof(ScanHistoryFragment))]
    public class ScanHistoryFragment :
        RemovableItemsScanHistoryBaseFragment<ScanHistoryViewModel, MvxItemViewModel, SelectableScanHistoryItemViewModel>
    {
        /// <summary>
        /// Found in InitSwipeRefreshLayout; pull-to-refresh runs the view model's RefreshCommand.
        /// </summary>
        private MvxSwipeRefreshLayout _swipeRefreshLayout;
        /// <summary>
        /// Container for the two add buttons, visible only in selection mode.
        /// </summary>
        private ConstraintLayout _addButtonsLayout;
        private MaterialButton _addPriceTagButton;
        private MaterialButton _addCartButton;
        /// <summary>
        /// Token for the weak subscription to the current interaction's Requested event, disposed
        /// when the interaction is replaced or events are unsubscribed.
        /// </summary>
        private IDisposable _onItemActionInteractionRequestSubscription;

        private IMvxInteraction<ActionableItemRequest<SelectableScanHistoryItemViewModel>>
            _actionableItemInteraction;

        public ScanHistoryFragment() : base(Resource.Layout.fragment_scan_history)
        {
        }

        public IMvxInteraction<ActionableItemRequest<SelectableScanHistoryItemViewModel>>
            ActionableItemInteraction
        {
            get => _actionableItemInteraction;
            // Set through the binding in CreateBindings whenever the view model's interaction
            // changes.
            set
            {
                // The old subscription is disposed before the swap so the previous interaction can
                // no longer raise snackbars here.
                if (_actionableItemInteraction != null)
                {
                    _onItemActionInteractionRequestSubscription?.Dispose();
                    _onItemActionInteractionRequestSubscription = null;
                }

                _actionableItemInteraction = value;
                // A weak subscription keeps the view model's interaction from holding the fragment
                // alive; a null value leaves the token null.
                _onItemActionInteractionRequestSubscription = _actionableItemInteraction
                    ?.WeakSubscribe<IMvxInteraction<ActionableItemRequest<SelectableScanHistoryItemViewModel>>,
                        MvxValueEventArgs<ActionableItemRequest<SelectableScanHistoryItemViewModel>>>(
                        "Requested", OnItemActionInteractionRequest);
            }
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<ScanHistoryViewModel>, ScanHistoryViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            
            // This binding sets ActionableItemInteraction, which subscribes to item-action
            // requests.
            bindingSet.Bind(this)
                .For(v => v.ActionableItemInteraction)
                .To(vm => vm.ActionableItemInteraction);
            
            bindingSet.Bind(EmptyView)
                .For(v => v.BindVisible())
                .To(vm => vm.PaginatedItemsCollection.IsEmpty);
            // The list holds two item types: selectable history rows in a swipeable
            // single-selection adapter, and date headers with their own layout and view holder.
            bindingSet.Bind<MvxRecyclerView>(RecyclerView
                    .BindMultiItems<SwipeableActionSingleSelectionAdapter<SelectableScanHistoryItemViewModel>,
                        SelectableScanHistoryItemViewModel, SelectableScanHistoryViewHolder>(
                        BindingContext, Resource.Layout.selectable_scan_history_item)
                    .BindItem<DateTitleItemViewModel, DateTitleViewHolder>(Resource.Layout.date_title_item))
                .For(v => v.ItemsSource)
                .To(vm => vm.PaginatedItemsCollection);
            // A long click toggles an item's selection, and a plain click runs SelectItemCommand.
            bindingSet.Bind(RecyclerView.Adapter)
                .For(v => v.ItemLongClick)
                .To(vm => vm.ToggleItemSelectionCommand);
            bindingSet.Bind(RecyclerView.Adapter)
                .For(v => v.ItemClick)
                .To(vm => vm.SelectItemCommand);

            bindingSet.Bind(_swipeRefreshLayout)
                .For(v => v.RefreshCommand)
                .To(vm => vm.RefreshCommand);
            // The spinner follows the refresh command's execution, so it stops when the refresh
            // completes.
            bindingSet.Bind(_swipeRefreshLayout)
                .For(v => v.Refreshing)
                .To(vm => vm.RefreshCommand.IsExecuting);

            // Remove All is shown only when the history has items.
            bindingSet.Bind(RemoveAllButton)
                .For(v => v.BindVisible())
                .To(vm => vm.PaginatedItemsCollection.IsNotEmpty);
            // Reaching the end of the list runs LoadNextPageCommand, and the loading row shows
            // while it executes.
            bindingSet.Bind(RecyclerView)
                .For(v => v.LoadNextPageCommand)
                .To(vm => vm.LoadNextPageCommand);
            bindingSet.Bind(RecyclerView)
                .For(v => v.IsNextPageLoading)
                .To(vm => vm.LoadNextPageCommand.IsExecuting);

            // The bottom bar and the add-button layout share one condition, so they appear and
            // disappear together.
            bindingSet.Bind(BottomAppBar)
                .For(v => v.BindVisible())
                .To(vm => vm.IsSelectionMode);
            bindingSet.Bind(_addButtonsLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsSelectionMode);
            bindingSet.Bind(_addPriceTagButton)
                .For(v => v.BindText())
                .ToLocalizationId("AddPriceTag");
            // With no target property, the button's click runs the command.
            bindingSet.Bind(_addPriceTagButton)
                .To(vm => vm.AddSelectedItemsToPriceTagsCommand);
            bindingSet.Bind(_addCartButton)
                .For(v => v.BindText())
                .ToLocalizationId("AddToCart");
            bindingSet.Bind(_addCartButton)
                .To(vm => vm.AddSelectedItemsToCartCommand);
            bindingSet.Bind(BackButtonFromMenuImageButton)
                .To(vm => vm.CancelSelectionCommand);
            bindingSet.Bind(SelectedItemsCountTextView)
                .To(vm => vm.SelectedItemsCount);
        }

        /// <summary>
        /// Handled menu items return true; unknown ids fall through to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.deleteScanHistoryAction:
                    // The returned task is discarded, so the menu handler returns without waiting
                    // for the deletion.
                    _ = ViewModel.DeleteAllCommand.ExecuteAsync();

                    break;
                case Resource.Id.deleteSelectedHistoryItemsAction:
                    _ = ViewModel.DeleteSelectedHistoryItemsCommand.ExecuteAsync();

                    break;
                case Resource.Id.selectAllHistoryItemsAction:
                    ViewModel.SelectAllCommand.Execute();

                    break;
                case Resource.Id.cancelSelection:
                    ViewModel.CancelSelectionCommand.Execute();

                    break;
                default:
                    return base.OnOptionsItemSelected(item);
            }

            return true;
        }

        /// <summary>
        /// The base runs first, then the helpers look up the views that CreateBindings binds.
        /// </summary>
        protected override void InitView()
        {
            base.InitView();

            InitSwipeRefreshLayout();
            InitInfiniteNestedScrollView();
            InitAddButtonsWithLayout();
        }

        /// <summary>
        /// Drops the item-action subscription so requests stop reaching this view, then lets the
        /// base unsubscribe its own events.
        /// </summary>
        protected override void UnsubscribeFromEvents()
        {
            _onItemActionInteractionRequestSubscription?.Dispose();
            base.UnsubscribeFromEvents();
        }

        /// <summary>
        /// Allows no drag directions and swipes both left and right, giving a swipe-to-action
        /// behaviour rather than delete-only.
        /// </summary>
        protected override SwipeToDeleteCallback<SelectableScanHistoryItemViewModel> GetSwipeToDeleteCallback()
        {
            return new SwipeToActionCallback<SelectableScanHistoryItemViewModel>(0,
                ItemTouchHelper.Left | ItemTouchHelper.Right);
        }

        private void OnItemActionInteractionRequest(object sender,
            MvvmCross.Base.MvxValueEventArgs<ActionableItemRequest<SelectableScanHistoryItemViewModel>> args)
        {
            // Only the item title is shown, in a short snackbar.
            string itemTitle = args.Value.ItemTitle;
            ShowSnackbar(itemTitle, Snackbar.LengthShort, ViewStates.Visible);
        }

        private void InitInfiniteNestedScrollView()
        {
            // Starts as true so the first scroll to the end asks for another page.
            RecyclerView.HasNextPage = true;
            RecyclerView.NextPageLoadingLayoutId = Resource.Layout.next_page_loading_progress_bar;
        }

        private void InitSwipeRefreshLayout()
        {
            // Looks up the refresh layout from the inflated view and colours its spinner with the
            // secondary colour.
            _swipeRefreshLayout = View.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.scanHistorySwipeRefreshLayout);
            _swipeRefreshLayout.SetColorSchemeResources(Resource.Color.secondary);
        }

        private void InitAddButtonsWithLayout()
        {
            // Fills the fields that CreateBindings binds to visibility, text and commands.
            _addButtonsLayout = View.FindViewById<ConstraintLayout>(Resource.Id.addButtonsWithLayout);
            _addPriceTagButton = View.FindViewById<MaterialButton>(Resource.Id.addPriceTagButton);
            _addCartButton = View.FindViewById<MaterialButton>(Resource.Id.addProductsToCartButton);
        }
    }
}
