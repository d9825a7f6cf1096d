/*
 * A generic base fragment for a paginated, pull-to-refresh document list whose items can be
 * removed. InitView looks up the title, search, filter and sort controls, the empty and loading
 * views, and the refresh layout by resource id, and loads the two sort colors. CreateBindings then
 * connects those views and the inherited RecyclerView to commands and state on the view model.
 * Every field that CreateBindings reads is assigned in InitView, so the views and colors must be
 * looked up before the bindings are built.
 */
using Android.Widget;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using Assistant.Data.Entities.Documents;
using Assistant.Droid.Bindings;
using Assistant.Droid.Extensions;
using Assistant.Droid.Views.Controls;
using Assistant.Extensions;
using Assistant.Facades.Observable;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Abstract.Documents.Filtering;
using Assistant.ViewModel.Abstract.Documents.Sorting;
using RENRILIO.UI.Platforms.Droid.Bindings;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.ViewModel;
using AndroidX.SwipeRefreshLayout.Widget;
using Color = Android.Graphics.Color;

namespace Assistant.Droid.Views.Fragments.Abstract
{
    /// <summary>
    /// The layout id passed to the constructor must contain every resource id looked up below,
    /// because Android's FindViewById returns null for an id that is not in the inflated view.
    /// </summary>
    public abstract class RemovableDocumentsItemsFragment<TEntity, TObservableItemsFacade, TFilteringStateViewModel, TSortStateViewModel,
                                                          TViewModel, TRemovableItemViewModel, TActionType>
        : ContextActionsAwareItemsFragment<TEntity, TObservableItemsFacade, TFilteringStateViewModel, TSortStateViewModel,
                                           TViewModel, TRemovableItemViewModel, TActionType>
        where TEntity : class, IDocumentItemEntity<TActionType>
        where TObservableItemsFacade : IObservableItemsFacade<TEntity>
        where TFilteringStateViewModel : FilteringStateBaseViewModel, new()
        where TSortStateViewModel : SortStateBaseViewModel, new()
        where TViewModel : RemovableDocumentsPaginatedViewModel<TEntity, TObservableItemsFacade, TFilteringStateViewModel, TSortStateViewModel,
                                                                TRemovableItemViewModel, TRemovableItemViewModel, TActionType>
        where TRemovableItemViewModel : GenericDocumentItemBaseViewModel<TEntity, TActionType>
        where TActionType : struct
    {
        private TextView _actionBarTitleTextView;
        private ImageButton _searchButton;
        private TextView _sortTitleTextView;
        /// <summary>
        /// Both sort colors stay at the Color default until InitResources runs, and the sort
        /// bindings read them.
        /// </summary>
        private Color _sortEnabledColor;
        private Color _sortDisabledColor;
        private View _loadingViewLayout;
        private MvxSwipeRefreshLayout _swipeRefreshLayout;
        private ImageButton _filterButton;

        protected RemovableDocumentsItemsFragment(int fragmentLayoutId)
            : base(fragmentLayoutId)
        {
        }


        /// <summary>
        /// Assigned in InitEmptyView with a private setter, so subclasses can read the empty view
        /// but cannot replace it.
        /// </summary>
        protected EmptyView EmptyView { get; private set; }


        /// <summary>
        /// The base setup runs first. The local Init steps look up different views and do not
        /// depend on each other.
        /// </summary>
        protected override void InitView()
        {
            base.InitView();

            InitEmptyView();
            InitSupportActionBar();
            InitSwipeRefreshLayout();
            InitInfiniteNestedScrollView();
            InitResources();
        }


        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(_actionBarTitleTextView)
                      .For(v => v.BindText())
                      .ToLocalizationId("DocumentListTitle");

            bindingSet.Bind(_sortTitleTextView)
                      .For(v => v.BindText())
                      .To(vm => vm.SortStateViewModel.Title);

            bindingSet.Bind(_sortTitleTextView)
                      .For(v => v.BindClick())
                      .To(vm => vm.OpenSortCommand);

            // The same enabled/disabled color pair goes to both the drawable tint and the text
            // color, so the sort icon and label change color together when IsCustomSortApplied
            // changes.
            bindingSet.Bind(_sortTitleTextView)
                      .For(v => v.BindDrawableTint())
                      .To(vm => vm.SortStateViewModel.IsCustomSortApplied)
                      .WithConversion<BoolToColorConverter>((_sortEnabledColor, _sortDisabledColor));

            bindingSet.Bind(_sortTitleTextView)
                      .For(v => v.BindTextColor())
                      .To(vm => vm.SortStateViewModel.IsCustomSortApplied)
                      .WithConversion<BoolToColorConverter>((_sortEnabledColor, _sortDisabledColor));

            bindingSet.Bind(_searchButton).To(vm => vm.StartSearchCommand);

            bindingSet.Bind(_filterButton).To(vm => vm.OpenFilterCommand);
            // The filter button's Selected state follows IsCustomFilterApplied, so the button
            // looks selected while a filter is in effect.
            bindingSet.Bind(_filterButton).For(v => v.Selected).To(vm => vm.IsCustomFilterApplied);

            // The empty view's visibility follows PaginatedItemsCollection.IsEmpty, and its action
            // button takes both its text and its command from the view model.
            bindingSet.Bind(EmptyView).For(v => v.BindVisible()).To(vm => vm.PaginatedItemsCollection.IsEmpty);
            bindingSet.Bind(EmptyView.ActionButton).For(v => v.BindText()).To(vm => vm.EmptyStateButtonTitle);
            bindingSet.Bind(EmptyView.ActionButton).To(vm => vm.EmptyStateActionCommand);

            // The loading overlay follows only InitializeCommand. Refreshes and next-page loads
            // have their own indicators below, so they do not show this view.
            bindingSet.Bind(_loadingViewLayout).For(v => v.BindVisible()).To(vm => vm.InitializeCommand.IsExecuting);

            bindingSet.Bind(RecyclerView).For(v => v.ItemClick).To(vm => vm.SelectItemCommand);

            bindingSet.Bind(_swipeRefreshLayout).For(v => v.RefreshCommand).To(vm => vm.RefreshCommand);
            // Refreshing follows RefreshCommand.IsExecuting, so the pull-to-refresh spinner stops
            // once the command finishes.
            bindingSet.Bind(_swipeRefreshLayout).For(v => v.Refreshing).To(vm => vm.RefreshCommand.IsExecuting);

            // The RecyclerView runs LoadNextPageCommand to request more items, and
            // IsNextPageLoading tells it whether that command is still executing.
            bindingSet.Bind(RecyclerView).For(v => v.LoadNextPageCommand).To(vm => vm.LoadNextPageCommand);
            bindingSet.Bind(RecyclerView).For(v => v.IsNextPageLoading).To(vm => vm.LoadNextPageCommand.IsExecuting);
        }


        private void InitEmptyView()
        {
            _loadingViewLayout = View.FindViewById<View>(Resource.Id.document_items_loading_view);
            EmptyView = View.FindViewById<EmptyView>(Resource.Id.document_items_empty_view);
        }


        private void InitSupportActionBar()
        {
            _searchButton = View.FindViewById<ImageButton>(Resource.Id.document_items_search_button);
            _actionBarTitleTextView = View.FindViewById<TextView>(Resource.Id.document_items_title_textview);
            _filterButton = View.FindViewById<ImageButton>(Resource.Id.document_items_filter_button);

            _sortTitleTextView = View.FindViewById<TextView>(Resource.Id.document_items_sort_title_textview);
        }


        private void InitResources()
        {
            _sortEnabledColor = Resource.Color.color_primary_dark.GetColor();
            _sortDisabledColor = Resource.Color.gray_label.GetColor();
        }


        private void InitSwipeRefreshLayout()
        {
            _swipeRefreshLayout = View.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.document_items_swipe_refresh_layout);
            // The refresh spinner uses the same primary dark color as the enabled sort state.
            _swipeRefreshLayout.SetColorSchemeResources(Resource.Color.color_primary_dark);
        }

        private void InitInfiniteNestedScrollView()
        {
            // HasNextPage starts as true so the list can ask for a next page. This class never
            // sets it back to false.
            RecyclerView.HasNextPage = true;
            // Sets the layout the RecyclerView uses for its small indicator while the next page
            // loads.
            RecyclerView.NextPageLoadingLayoutId = Resource.Layout.fragment_tiny_next_page_loading;
        }
    }
}
