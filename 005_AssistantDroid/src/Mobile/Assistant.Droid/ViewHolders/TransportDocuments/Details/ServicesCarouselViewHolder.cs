/*
 * Renders a titled horizontal carousel of service cards that snaps one card at a time and draws a
 * page indicator. InitView finds the title and list views, loads the indicator colours, installs
 * the layout manager, snap helper and spacing decoration, and then adds the indicator. The current
 * page lives in PageIndex and flows both ways: the view model's PageIndex scrolls the list, and a
 * snap reported by the helper sets PageIndex, which raises PageIndexChanged so the two-way binding
 * can write the value back. The whole holder is hidden while the item collection is empty.
 */
using Android.Widget;
using Android.Views;
using System;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using Assistant.Droid.Decorators;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Utilities;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Droid.Views.Controls;
using RENRILIO.UI.Platforms.Droid.Adapters;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using MvvmCross.Base;
using RENRILIO.Extensions;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Details
{
    public class ServicesCarouselViewHolder : HideableViewHolderBase<ServiceDocumentsCarouselItemViewModel>
    {
        private int _pageIndex;
        private Color _indicatorColorActive;
        private Color _indicatorColorInactive;
        private TextView _titleTextView;
        private EndlessRecyclerView _recyclerView;
        
        public ServicesCarouselViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public ServicesCarouselViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        public event EventHandler PageIndexChanged;

        public int PageIndex
        {
            get => _pageIndex;
            set
            {
                // The equality check ends the two-way round trip: when the binding writes back the
                // value just raised, the setter returns without scrolling again or raising another
                // event.
                if (_pageIndex == value)
                    return;

                // Negative values are clamped only for scrolling: setting -1 scrolls to position 0
                // but stores -1 in _pageIndex.
                _recyclerView.SmoothScrollToPosition(Math.Max(value, 0));
                _pageIndex = value;
                
                PageIndexChanged.Raise(this);
            }
        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.title_text_view);
            _recyclerView = itemView.FindViewById<EndlessRecyclerView>(Resource.Id.recyclerView);
            
            // InitColors must run before AddPageIndicator, which passes the two colour fields to
            // the indicator decoration.
            InitColors();
            SetupRecyclerView();
            AddPageIndicator();
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ServiceDocumentsCarouselItemViewModel>, ServiceDocumentsCarouselItemViewModel> itemSet)
        { 
            itemSet.Bind(this)
                .For(v => v.IsHidden)
                .To(vm => vm.Items.IsEmpty);
            
            itemSet.Bind(this)
                .For(a => a.PageIndex)
                .To(vm => vm.PageIndex)
                .TwoWay();

            itemSet.Bind(_titleTextView)
                .To(vm => vm.SectionTitle);
            
            itemSet.Bind(_titleTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.HasTitle);
            
            itemSet.Bind(_recyclerView
                    .BindItem<RecyclerViewBindableAdapter, ServiceItemViewModel, ServiceItemViewHolder>(BindingContext, Resource.Layout.item_service_info))
                .For(v => v.ItemsSource)
                .To(vm => vm.Items);
        }

        private void SetupRecyclerView()
        {
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(ItemView.Context, LinearLayoutManager.Horizontal, false);
            _recyclerView.SetLayoutManager(layoutManager);

            var itemsMargin = Resource.Dimension.transport_document_details_carousel_items_spacing.GetIntDimen();
            // The snap helper calls OnScrolledToPosition with the position it settles on, and that
            // callback is how user swipes reach PageIndex.
            var snapHelper = new RenrilioPagerSnapHelper(OnScrolledToPosition);
            var itemDecoration = new RecyclerItemDecoration(itemsMargin, 0, 0, 0);
            
            snapHelper.AttachToRecyclerView(_recyclerView);
            _recyclerView.AddItemDecoration(itemDecoration);
        }

        private void OnScrolledToPosition(int position)
        {
            // Positions at or past the adapter's item count are ignored. If no adapter is set, the
            // lifted comparison with null is false, so the position is still applied.
            if (position >= ((RecyclerViewBindableAdapter)_recyclerView.Adapter)?.ItemCount)
                return;

            PageIndex = position;
        }
        
        private void AddPageIndicator()
        {
            // Radius, size and spacing are passed as dimension resource ids, unlike the item
            // spacing above, which is converted to pixels with GetIntDimen.
            var decorator = new PagerIndicatorDecoration(_indicatorColorActive, _indicatorColorInactive, 
                    Resource.Dimension.page_indicator_radius,
                    Resource.Dimension.page_indicator_size_small,
                    Resource.Dimension.page_indicator_spacing)
                { MinLimitToDraw = 2 };

            _recyclerView.AddItemDecoration(decorator);
        }

        private void InitColors()
        {
            _indicatorColorActive = Resource.Color.page_indicator_active.GetColor();
            _indicatorColorInactive = Resource.Color.page_indicator_mc.GetColor();
        }
    }
}
