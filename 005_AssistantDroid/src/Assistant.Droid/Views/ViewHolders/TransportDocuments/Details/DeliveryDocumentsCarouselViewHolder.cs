/*
 * Shows a horizontal, page-snapping carousel of delivery documents, with a title, an add button
 * and dot indicators. The whole holder is hidden when there are no items. The current page is kept
 * in sync both ways with the view model. When the user swipes, the snap helper calls
 * OnScrolledToPosition, which sets PageIndex and raises PageIndexChanged. When the view model
 * changes the index, the setter scrolls the list. Colours must be resolved before the indicator
 * decoration is built, and both happen inside InitView.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Decorators;
using Assistant.Droid.Extensions;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Droid.Views.Controls;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Utilities;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Binders;
using MvvmCross.Platforms.Android.Views.Fragments;
using System;
using RENRILIO.Extensions;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class DeliveryDocumentsCarouselViewHolder : HideableViewHolderBase<DeliveryDocumentsCarouselItemViewModel>
    {
        /// <summary>
        /// Stores the value exactly as it was set, even a negative one. Only the scroll target is
        /// clamped.
        /// </summary>
        private int _pageIndex;

        private Color _indicatorColorActive;
        private Color _indicatorColorInactive;

        private TextView _titleTextView;
        private ImageView _addButton;
        private EndlessRecyclerView _recyclerView;

        #region Lifecycle

        public DeliveryDocumentsCarouselViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership) { }

        public DeliveryDocumentsCarouselViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        #endregion

        #region Properties

        /// <summary>
        /// The event is raised after every real change of PageIndex. MvvmCross uses this name
        /// pattern to push the target value back to the view model in a two-way binding.
        /// </summary>
        public event EventHandler PageIndexChanged;

        public int PageIndex
        {
            get => _pageIndex;
            set
            {
                // This equality check ends the round trip. A swipe sets PageIndex, the binding
                // copies it to the view model, and the view model echoes the same value back. The
                // echo then returns here without scrolling again or raising the event again.
                if (_pageIndex == value)
                    return;

                // Negative indexes scroll to the first item. For example, a value of -1 scrolls to
                // position 0, but _pageIndex becomes -1.
                _recyclerView.SmoothScrollToPosition(Math.Max(value, 0));
                _pageIndex = value;

                PageIndexChanged?.Raise(this);
            }
        }
        #endregion

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.tvTitle);
            _addButton = itemView.FindViewById<ImageView>(Resource.Id.localAddButton);
            _recyclerView = itemView.FindViewById<EndlessRecyclerView>(Resource.Id.recyclerView);

            // The colours are read before AddPageIndicator, because the decoration receives the
            // Color values when it is constructed. Before this call, both fields are still default
            // colours.
            InitColors();

            SetupRecyclerView();
            AddPageIndicator();
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<DeliveryDocumentsCarouselItemViewModel>, DeliveryDocumentsCarouselItemViewModel> itemSet)
        {
            // The carousel hides itself whenever the view model's Items collection reports
            // IsEmpty.
            itemSet.Bind(this)
                .For(v => v.IsHidden)
                .To(vm => vm.Items.IsEmpty);

            // Two-way binding: view model changes scroll the list, and swipes update the view
            // model through PageIndexChanged.
            itemSet.Bind(this)
                .For(a => a.PageIndex)
                .To(vm => vm.PageIndex)
                .TwoWay();

            itemSet.Bind(_titleTextView)
                .To(vm => vm.SectionTitle);

            itemSet.Bind(_titleTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.HasTitle);

            itemSet.Bind(_addButton)
                .For(v => v.BindClick())
                .To(vm => vm.ActionCommand);

            itemSet.Bind(_addButton)
                .For(v => v.BindVisible())
                .To(vm => vm.CanPerformAction);

            // The inner list uses the bindable adapter. Each DeliveryDocumentItemViewModel gets a
            // DeliveryDocumentItemViewHolder inflated from the delivery-document layout and shares
            // this holder's binding context.
            itemSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter, DeliveryDocumentItemViewModel, DeliveryDocumentItemViewHolder>(BindingContext, Resource.Layout.content_transport_document_delivery_document))
                .For(v => v.ItemsSource)
                .To(vm => vm.Items);
        }

        #region Private

        private void SetupRecyclerView()
        {
            // Horizontal and not reversed. Together with the pager snap helper, each item behaves
            // as one page.
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(ItemView.Context, LinearLayoutManager.Horizontal, false);
            _recyclerView.SetLayoutManager(layoutManager);

            var snapHelper = new RenrilioPagerSnapHelper(OnScrolledToPosition);
            snapHelper.AttachToRecyclerView(_recyclerView);

            // Only the first of the four spacing values is non-zero, and it is set to the default
            // element margin.
            var itemDecorator = new RecyclerItemDecoration(Resource.Dimension.default_elements_margin.GetIntDimen(), 0, 0, 0);
            _recyclerView.AddItemDecoration(itemDecorator);
        }

        private void OnScrolledToPosition(int position)
        {
            // Ignores positions past the end. With three items, position 3 returns here while
            // position 2 becomes the page index. If there is no adapter, the comparison with null
            // is false, so the position is still applied.
            if (position >= ((RecyclerViewBindableAdapter)_recyclerView.Adapter)?.ItemCount)
                return;

            PageIndex = position;
        }

        private void AddPageIndicator()
        {
            // Added after the spacing decoration from SetupRecyclerView. The three dimensions are
            // passed as resource ids, not as resolved pixel values.
            var indicatorDrawer = new PagerIndicatorDecoration(_indicatorColorActive, _indicatorColorInactive,
                Resource.Dimension.carousel_indicator_size,
                Resource.Dimension.carousel_top_and_bottom_indicator_spacing,
                Resource.Dimension.carousel_left_and_right_indicator_spacing)
            {
                MinLimitToDraw = 2
            };

            _recyclerView.AddItemDecoration(indicatorDrawer);
        }

        private void InitColors()
        {
            _indicatorColorActive = Resource.Color.navigation_bar.GetColor();
            _indicatorColorInactive = Resource.Color.food_color.GetColor();
        }

        #endregion
    }
}
