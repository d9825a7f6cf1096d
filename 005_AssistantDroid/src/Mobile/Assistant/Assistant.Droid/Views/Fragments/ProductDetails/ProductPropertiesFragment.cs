/*
 * Shows a product's properties as a tab page, with property rows and group titles in a list plus a
 * button whose command and caption come from the view model. InitView looks up the views,
 * subscribes the scroll-up button's click, gives the scroll view a listener that receives that
 * button, and sets the list's layout manager. CreateBindings then fills the list and wires the
 * button. Here the scroll-up action moves the NestedScrollView, not the list. Dispose releases the
 * click subscription.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.Listeners;
using Assistant.Droid.ViewHolders.ProductDetails;
using Assistant.ViewModel.Product.Details;
using Assistant.ViewModel.ProductDetails;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.WeakSubscription;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Views.Fragments;

namespace Assistant.Droid.Views.Fragments.ProductDetails
{
    /// <summary>
    /// Registers this fragment as another page in the same tab layout and pager of the
    /// product-details host activity.
    /// </summary>
    [MvxTabLayoutPresentation(
        TabLayoutResourceId = Resource.Id.tabLayout,
        ViewPagerResourceId = Resource.Id.pager,
        ViewModelType = typeof(ProductPropertiesViewModel),
        ViewType = typeof(ProductPropertiesFragment),
        ActivityHostViewModelType = typeof(ProductDetailsRootViewModel),
        IsCacheableFragment = true,
        AddFragment = true,
        Tag = nameof(ProductPropertiesFragment))]
    public class ProductPropertiesFragment : BaseFragment<ProductPropertiesViewModel>
    {
        private IDisposable _onScrollUpImageButtonClickSubscription;
        private MvxRecyclerView _recyclerView;
        private ImageButton _scrollUpImageButton;
        private NestedScrollView _scrollView;
        private Button _toCartButton;

        public ProductPropertiesFragment() : base(Resource.Layout.fragment_detailes_properties) { }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<ProductPropertiesViewModel>, ProductPropertiesViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Builds a multi-type adapter: ProductPropertiesItemViewModel rows use the
            // property-item layout, and group-title items use the header layout with their own
            // view holder.
            bindingSet.Bind(_recyclerView.BindMultiItems<RecyclerViewBindableAdapter, ProductPropertiesItemViewModel, ProductPropertiesViewHolder>(BindingContext, Resource.Layout.cell_product_prop_item)
                                         .BindItem<ProductPropertiesGroupTitleViewModel, ProductPropertiesGroupTitleViewHolder>(Resource.Layout.cell_product_prop_header_groupe_title))
                      .For(v => v.ItemsSource)
                      .To(vm => vm.Items);

            // Without For, the button's default binding target (its click) runs
            // AddToCartOrCloseCommand.
            bindingSet.Bind(_toCartButton)
                      .To(vm => vm.AddToCartOrCloseCommand);

            // The button caption follows AddToCartOrCloseCommandTitle, so a single button can show
            // either action.
            bindingSet.Bind(_toCartButton)
                      .For(v => v.BindText())
                      .To(vm => vm.AddToCartOrCloseCommandTitle);
        }

        protected override void InitView()
        {
            base.InitView();

            _recyclerView = View.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _scrollView = View.FindViewById<NestedScrollView>(Resource.Id.scrollView);
            _scrollUpImageButton = View.FindViewById<ImageButton>(Resource.Id.scrollUpButton);
            _toCartButton = View.FindViewById<Button>(Resource.Id.toCartButton);

            // A weak subscription, so the button's Click event does not keep the fragment alive.
            _onScrollUpImageButtonClickSubscription = _scrollUpImageButton?.WeakSubscribe(nameof(ImageButton.Click), OnScrollUpImageButtonClick);

            // The scroll view gets no null check, so the layout must contain the scrollView id.
            // Scroll position changes are reported to a listener that holds the scroll-up button.
            _scrollView.SetOnScrollChangeListener(new ScrollViewOnScrollToTopListener(_scrollUpImageButton));
            InitRecyclerView();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _onScrollUpImageButtonClickSubscription?.Dispose();
                _onScrollUpImageButtonClickSubscription = null;
            }

            base.Dispose(disposing);
        }

        private void InitRecyclerView()
        {
            // The list needs a layout manager before the bound adapter can lay out any rows.
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
            _recyclerView?.SetLayoutManager(layoutManager);
        }

        /// <summary>
        /// Scrolls the NestedScrollView back to its origin (x 0, y 0). Unlike the leftover tab, it
        /// does not hide the button itself.
        /// </summary>
        private void OnScrollUpImageButtonClick(object sender, System.EventArgs e) => _scrollView?.SmoothScrollTo(0, 0);
    }
}
