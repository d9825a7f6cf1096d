/*
 * Root tab page for online orders. It finds its toolbar title, loading overlay, type toggle group,
 * pager and scan button, then binds them to OnlineOrdersRootViewModel. The toggle group's checked
 * button and the pager's current item are both bound to PageIndex, so the chosen type and the
 * visible page stay in step through the view model. The attribute places it as a cacheable tab
 * inside the tab layout of TabsRootViewModel.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using RENRILIO.UI.Platforms.Droid.Views.Controls;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Assistant.Droid.Bindings;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel;
using Assistant.ViewModel.OnlineOrders;
using Google.Android.Material.Tabs;
using MvvmCross.Platforms.Android.Binding;

namespace Assistant.Droid.Views.Fragments.OnlineOrders
{
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.tab_layout, ViewPagerResourceId = Resource.Id.viewpager_fragment_container,
        Title = nameof(Resource.String.OnlineOrdersTabName), Tag = nameof(OnlineOrdersRootFragment),
        ViewModelType = typeof(OnlineOrdersRootViewModel), ViewType = typeof(OnlineOrdersRootFragment),
        IsCacheableFragment = true, AddFragment = true, ActivityHostViewModelType = typeof(TabsRootViewModel))]
    [Register(nameof(OnlineOrdersRootFragment))]
    public class OnlineOrdersRootFragment : AssistantBaseFragment<OnlineOrdersRootViewModel>
    {
        /// <summary>
        /// These are nullable because they are only looked up in InitView, and FindViewById returns
        /// null if an id is absent from the layout.
        /// </summary>
        private TextView? _actionBarTitleTextView;
        private FrameLayout? _loadingContainer;
        private MaterialButtonToggleGroup? _onlineOrdersTypeToggleGroup;
        private LockableViewPager? _viewPager;
        private ImageButton? _searchButton;

        public OnlineOrdersRootFragment() : base(Resource.Layout.fragment_online_orders_root)
        {
        }

        protected override void InitView()
        {
            _actionBarTitleTextView = View!.FindViewById<TextView>(Resource.Id.actionBarOnlineOrdersTitleTextView);
            _loadingContainer = View.FindViewById<FrameLayout>(Resource.Id.loadingOverlayContainer);
            _onlineOrdersTypeToggleGroup = View.FindViewById<MaterialButtonToggleGroup>(Resource.Id.onlineOrdersTypeToggleGroup);
            _viewPager = View.FindViewById<LockableViewPager>(Resource.Id.viewPager);
            _searchButton = View.FindViewById<ImageButton>(Resource.Id.barcodeScanButton);
            InitViewPager();
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<OnlineOrdersRootViewModel>, OnlineOrdersRootViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet.Bind(_actionBarTitleTextView).ToLocalizationId(nameof(Resource.String.OnlineOrdersList));
            // The overlay is visible only while InitializeCommand is executing, and it covers the
            // content during that time.
            bindingSet.Bind(_loadingContainer).For(v => v.BindVisible()).To(vm => vm.InitializeCommand.IsExecuting);
            bindingSet.Bind(_onlineOrdersTypeToggleGroup).For(v => v.BindItems()).To(vm => vm.TabTypes);
            bindingSet.Bind(_onlineOrdersTypeToggleGroup).For(v => v.BindCheckedButton()).To(vm => vm.PageIndex);
            // The pager position reads the same PageIndex as the toggle group, which keeps the
            // selected type and the shown page matched.
            bindingSet.Bind(_viewPager)
                .For(v => v.CurrentItem)
                .To(vm => vm.PageIndex);
            bindingSet.Bind(_searchButton).For(v => v.BindClick()).To(vm => vm.OpenBarcodeSearchCommand);
        }

        /// <summary>
        /// This returns without any change if the pager was not found. A limit of 2 keeps up to two
        /// pages on each side of the current one alive, so moving between nearby pages does not
        /// recreate them.
        /// </summary>
        private void InitViewPager()
        {
            if (_viewPager is null)
                return;
            _viewPager.OffscreenPageLimit = 2;
        }
    }
}
