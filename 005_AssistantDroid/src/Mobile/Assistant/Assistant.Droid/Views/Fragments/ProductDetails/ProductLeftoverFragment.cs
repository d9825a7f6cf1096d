/*
 * Shows a product's leftover rows as a tab page of the product-details host, with a bottom sheet
 * listing reserve details that opens when the view model raises its interaction. InitView looks up
 * the views, sets up the main list's layout manager, scroll listener and dividers, configures the
 * bottom sheet, then hooks the scroll-up button. CreateBindings then binds both lists, the item
 * click, the interaction and the loading overlay. It dereferences the list fields without null
 * checks, so it relies on InitView having filled them. Dispose releases the subscriptions and the
 * scroll listener.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.Listeners;
using Assistant.Droid.ViewHolders.ProductDetails;
using Assistant.ViewModel.Product.Details;
using Assistant.ViewModel.Product.Leftover;
using Assistant.ViewModel.ProductDetails.ProductLeftover;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.WeakSubscription;
using MvvmCross.ViewModels;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Views.Fragments;
using AndroidX.Core.Content.Resources;
using Google.Android.Material.BottomSheet;

namespace Assistant.Droid.Views.Fragments.ProductDetails
{
    /// <summary>
    /// Places the fragment as a page in the host activity's tab layout and pager, alongside the
    /// other product-details tabs.
    /// </summary>
    [MvxTabLayoutPresentation(
        TabLayoutResourceId = Resource.Id.tabLayout,
        ViewPagerResourceId = Resource.Id.pager,
        ViewModelType = typeof(ProductLeftoverViewModel),
        ViewType = typeof(ProductLeftoverFragment),
        ActivityHostViewModelType = typeof(ProductDetailsRootViewModel),
        IsCacheableFragment = true,
        AddFragment = true,
        Tag = nameof(ProductLeftoverFragment))]
    public class ProductLeftoverFragment : BaseFragment<ProductLeftoverViewModel>
    {
        private IMvxInteraction _showReservesDetailsInteraction;
        /// <summary>
        /// Kept so the subscription to the current interaction can be dropped when the interaction
        /// is replaced or the fragment is disposed.
        /// </summary>
        private MvvmCross.WeakSubscription.MvxWeakEventSubscription<IMvxInteraction> _onReservesDetailsInteractionRequestSubscription;
        private IDisposable _onScrollUpImageButtonClickSubscription;
        private MvxRecyclerView _recyclerView;
        private ImageButton _scrollUpImageButton;
        private FrameLayout _loadingView;
        private RecyclerOnScrollToTopListener _onScrollListener;
        private MvxRecyclerView _reservesRecycler;
        private BottomSheetBehavior _bottomSheetBehavior;

        public ProductLeftoverFragment() : base(Resource.Layout.fragment_detailes_leftover) { }

        public IMvxInteraction ShowReservesDetailsInteraction
        {
            get => _showReservesDetailsInteraction;
            set
            {
                // The old subscription is released first; otherwise a previously bound interaction
                // could still expand the sheet.
                if (_showReservesDetailsInteraction != null)
                {
                    _onReservesDetailsInteractionRequestSubscription?.Dispose();
                    _onReservesDetailsInteractionRequestSubscription = null;
                }

                _showReservesDetailsInteraction = value;
                // A null value leaves the subscription null. The handler uses
                // _bottomSheetBehavior, which exists only after InitReservesBottomSheetBehaviour
                // has run.
                _onReservesDetailsInteractionRequestSubscription = _showReservesDetailsInteraction?.WeakSubscribe(nameof(IMvxInteraction.Requested), (s, e) => { _bottomSheetBehavior.State = BottomSheetBehavior.StateExpanded; });
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _onReservesDetailsInteractionRequestSubscription?.Dispose();
                _onReservesDetailsInteractionRequestSubscription = null;

                _onScrollUpImageButtonClickSubscription?.Dispose();
                _onScrollUpImageButtonClickSubscription = null;

                // Detaches the listener that InitRecyclerView attached, using the instance kept in
                // _onScrollListener.
                _recyclerView?.RemoveOnScrollListener(_onScrollListener);
            }

            base.Dispose(disposing);
        }

        protected override void InitView()
        {
            base.InitView();

            _loadingView = View.FindViewById<FrameLayout>(Resource.Id.loading);
            _recyclerView = View.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _scrollUpImageButton = View.FindViewById<ImageButton>(Resource.Id.scrollUpButton);
            _reservesRecycler = View.FindViewById<MvxRecyclerView>(Resource.Id.reservesRecycler);

            InitRecyclerView();
            InitReservesBottomSheetBehaviour();

            _onScrollUpImageButtonClickSubscription = _scrollUpImageButton?.WeakSubscribe(nameof(ImageButton.Click), OnScrollUpImageButtonClick);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<ProductLeftoverViewModel>, ProductLeftoverViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Builds a multi-type adapter: ProductLeftoverItemViewModel items use the default
            // list-item layout, and current-market items get their own layout and view holder.
            bindingSet.Bind(_recyclerView.BindMultiItems<RecyclerViewBindableAdapter, ProductLeftoverItemViewModel, ProductLeftoverViewHolder>(BindingContext, Resource.Layout.cell_detailed_leftover_list_item)
                                         .BindItem<ProductLeftoverCurrentMarketItemViewModel, ProductLeftoverCurrentMarketViewHolder>(Resource.Layout.cell_detailed_leftover_current_market_item))
                      .For(v => v.ItemsSource)
                      .To(vm => vm.LeftoverItemsCollection);

            // A row tap runs ShowReservesDetailsCommand with the tapped item.
            bindingSet.Bind(_recyclerView.Adapter)
                      .For(v => v.ItemClick)
                      .To(vm => vm.ShowReservesDetailsCommand);

            bindingSet.Bind(_reservesRecycler.BindItem<RecyclerViewBindableAdapter, ProductReserveDetailsItemViewModel, ProductReserveDetailsViewHolder>(BindingContext, Resource.Layout.cell_reserve_details))
                      .For(v => v.ItemsSource)
                      .To(vm => vm.ReservesDetailsItemsCollection);

            // Binds the fragment's own property, so each new view-model interaction passes through
            // the setter above and gets subscribed.
            bindingSet.Bind(this)
                      .For(v => v.ShowReservesDetailsInteraction)
                      .To(vm => vm.ShowReservesDetailsInteraction);

            // The loading overlay is visible only while IsLoading is true.
            bindingSet.Bind(_loadingView).For(v => v.BindVisible()).To(vm => vm.IsLoading);
        }

        private void InitRecyclerView()
        {
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView?.Context);
            _recyclerView?.SetLayoutManager(layoutManager);

            // The listener receives the scroll-up button so scrolling can drive it. The instance
            // is kept in a field so Dispose can remove the same object.
            _onScrollListener = new RecyclerOnScrollToTopListener(_scrollUpImageButton);
            _recyclerView?.AddOnScrollListener(_onScrollListener);

            // One decoration instance is shared by the main list and the reserves list, so both
            // use the same divider drawable.
            var decoration = new DividerItemDecoration(Context, (int)Orientation.Vertical)
            { Drawable = Resources.GetDrawable(Resource.Drawable.recycler_horizontal_divider, null) };
            _recyclerView?.AddItemDecoration(decoration);
            _reservesRecycler?.AddItemDecoration(decoration);
        }

        private void OnScrollUpImageButtonClick(object sender, System.EventArgs e)
        {
            // Hides the button before the smooth scroll starts, instead of waiting for the scroll
            // to finish.
            _scrollUpImageButton.Visibility = ViewStates.Gone;
            var layoutManager = _recyclerView.GetLayoutManager();
            var state = new RecyclerView.State();
            // Scrolls to adapter position 0, the first row. If no layout manager is set, nothing
            // happens.
            layoutManager?.SmoothScrollToPosition(_recyclerView, state, 0);
        }

        private void InitReservesBottomSheetBehaviour()
        {
            var reservesBottomSheet = View.FindViewById<LinearLayout>(Resource.Id.reservesBottomSheetLayout);
            _bottomSheetBehavior = BottomSheetBehavior.From(reservesBottomSheet);
            // Hideable lets the sheet move fully off screen, and peek height 0 means the collapsed
            // state shows nothing of it.
            _bottomSheetBehavior.Hideable = true;
            // With FitToContents off, the sheet can half-expand to HalfExpandedRatio of the parent
            // height (0.99, almost full) and expand to full height.
            _bottomSheetBehavior.FitToContents = false;
            _bottomSheetBehavior.HalfExpandedRatio = 0.99f;
            _bottomSheetBehavior.SetPeekHeight(0, false);
        }
    }
}
