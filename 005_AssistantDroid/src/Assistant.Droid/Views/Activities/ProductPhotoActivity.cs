/*
 * Shows product photos as a swipeable pager built on a RecyclerView, with snapping and a
 * page-indicator decoration. The PageIndex property links the view model and the list in both
 * directions. A view-model change scrolls the list. A finished swipe goes through
 * OnScrolledToPosition to set PageIndex, which raises PageIndexChanged so the two-way binding can
 * write the index back. InitView has to fill the indicator colors before the recycler view is
 * built, because the decoration takes them when it is created.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.ProductDetails;
using Assistant.Extensions;
using Assistant.ViewModel.Product.Photo;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Utilities;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Assistant.Droid.Views.Activities.Abstract;
using RENRILIO.Extensions;

namespace Assistant.Droid.Views.Activities
{
	[MvxActivityPresentation]
	[Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing)]
	public class ProductPhotoActivity : AssistantBaseActivity<ProductPhotoViewModel>
	{
        private Color _indicatorColorActive;
        private Color _indicatorColorInactive;
        /// <summary>
        /// Starts at 0, so a first value of 0 from the view model causes no scroll and raises no
        /// event.
        /// </summary>
        private int _pageIndex;

        private ImageView _backImageView;
        private MvxRecyclerView _recyclerView;

        public ProductPhotoActivity() : base(Resource.Layout.page_product_photo)
        {
        }

        /// <summary>
        /// The two-way PageIndex binding listens to this event to carry swipes back to the view
        /// model.
        /// </summary>
        public event EventHandler PageIndexChanged;

        public int PageIndex
        {
            get => _pageIndex;

            set
            {
                // The equality check ends the feedback loop: a value written back by the binding
                // after Raise returns here without scrolling again.
                if (_pageIndex == value)
                {
                    return;
                }

                // Only the scroll target is clamped. A value of -1 scrolls to position 0, but
                // _pageIndex still stores -1.
                _recyclerView.SmoothScrollToPosition(Math.Max(value, 0));

                _pageIndex = value;

                PageIndexChanged.Raise(this);
            }
        }

        protected override void InitView()
        {
            base.InitView();
            // InitColors has to come before InitRecyclerView because AddPageIndicator reads both
            // color fields.
            InitColors();
            InitRecyclerView();
            InitToolbarViews();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<ProductPhotoViewModel>, ProductPhotoViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.Bind(this)
                      .For(v => v.PageIndex)
                      .To(vm => vm.PageIndex)
                      .TwoWay();

            bindingSet.Bind(_backImageView)
                      .To(vm => vm.CloseCommand);

            // BindItem builds the adapter with item_product_photo per ProductPhotoItemViewModel,
            // and its ItemsSource follows the view model's Images collection.
            bindingSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter, ProductPhotoItemViewModel, ProductPhotoItemViewHolder>(BindingContext, Resource.Layout.item_product_photo))
                      .For(v => v.ItemsSource)
                      .To(vm => vm.Images);
        }

        private void InitRecyclerView()
        {
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);

            // The order is layout manager, then indicator decoration, then the snap helper that
            // reports settled positions.
            SetLayoutManager();
            AddPageIndicator();
            AttachSnap();
        }

        private void AddPageIndicator()
        {
            // The dimension resource ids are passed for radius, size and spacing, and
            // MinLimitToDraw is set to 2 for the decoration.
            var pagerIndicatorItemDecoration = new PagerIndicatorDecoration(_indicatorColorActive, _indicatorColorInactive, Resource.Dimension.page_indicator_radius, Resource.Dimension.page_indicator_size_small, Resource.Dimension.page_indicator_spacing)
            {
                MinLimitToDraw = 2
            };

            _recyclerView.AddItemDecoration(pagerIndicatorItemDecoration);
        }

        private void SetLayoutManager()
        {
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(this);

            _recyclerView.SetLayoutManager(layoutManager);
        }

        private void AttachSnap()
        {
            // The snap helper reports positions through OnScrolledToPosition, which is what moves
            // PageIndex after a swipe.
            var snapHelper = new RenrilioPagerSnapHelper(OnScrolledToPosition);

            snapHelper.AttachToRecyclerView(_recyclerView);
        }

        private void OnScrolledToPosition(int position)
        {
            // Positions past the end are ignored. With 3 images, position 3 returns here. If
            // Adapter is null, the comparison with null is false, so PageIndex is still set.
            if (position >= _recyclerView.Adapter?.ItemsSource.Count())
            {
                return;
            }

            // Setting PageIndex scrolls to the same position, which does nothing visible, and
            // raises PageIndexChanged so the view model learns the new page.
            PageIndex = position;
        }

        private void InitColors()
        {
            _indicatorColorActive = Resource.Color.black.GetColor();
            _indicatorColorInactive = Resource.Color.light_blue.GetColor();
        }

        private void InitToolbarViews()
        {
            _backImageView = FindViewById<ImageView>(Resource.Id.backImageView);
        }
    }
}
