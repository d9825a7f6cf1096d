/*
 * Shows the "More" tab as a recycler list of mixed option rows, plus a version label and a context
 * menu anchored to a button. It also opens a full-screen barcode when the device turns to
 * landscape while this tab is the visible page. InitView finds the views, creates the orientation
 * listener and the context menu host, and CreateBindings then ties them to the view model. The
 * orientation listener runs only between OnResume and OnPause. OnPause also removes any open
 * context menu. Dispose releases the subscription, the listener and the menu host.
 */
using Android.Content.Res;
using Android.Runtime;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Assistant.Data.Entities.ContextActions;
using Assistant.Data.Enums;
using Assistant.Droid.Listeners;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.More;
using Assistant.Droid.Views.Activities;
using Assistant.Droid.Views.Controls.ContextActions;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.EventArgs;
using Assistant.ViewModel.More;
using Assistant.ViewModel.More.Items;
using RENRILIO.Commands;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.ViewPager;
using MvvmCross.Platforms.Android.WeakSubscription;
using System;
using Orientation = Android.Content.Res.Orientation;

namespace Assistant.Droid.Views.Fragments
{
    [MvxTabLayoutPresentation(
        TabLayoutResourceId = Resource.Id.tab_layout,
        ViewPagerResourceId = Resource.Id.viewpager_fragment_container,
        Title = "MoreText",
        Tag = nameof(MoreFragment),
        ViewModelType = typeof(MoreViewModel),
        ViewType = typeof(MoreFragment),
        IsCacheableFragment = true,
        AddFragment = true,
        ActivityHostViewModelType = typeof(Assistant.ViewModel.TabsRootViewModel))]
    [Register(nameof(MoreFragment))]
    public class MoreFragment : AssistantBaseFragment<MoreViewModel>
    {
        /// <summary>
        /// Weak subscription to the listener's OrientationChanged event; disposing it stops
        /// OnOrientationChanged from being called.
        /// </summary>
        private IDisposable _orientationChangedSubscription;
        private OrientationChangedEventListener _orientationChangedEventListener;
        private MvvmCross.DroidX.RecyclerView.MvxRecyclerView _recyclerView;
        private TextView _versionTextView;
        /// <summary>
        /// Hosts the context menu inside the fragment's root view group and places it with
        /// GetLayoutParamsFunc. Its open interaction and item command are bound to
        /// MoreContextActionsViewModel.
        /// </summary>
        ContextActionsAwareView<IGenericContextActionEntity<ContextOptionType>, Assistant.ViewModel.Abstract.ContextActions.Items.EnumContextActionItemViewModel<ContextOptionType>, OpenContextMenuInteractionArgs<IGenericContextActionEntity<ContextOptionType>, Assistant.ViewModel.Abstract.ContextActions.Items.EnumContextActionItemViewModel<ContextOptionType>, ContextOptionType>, ContextOptionType> _contextActionsAwareView;
        public MoreFragment() : base(Resource.Layout.fragment_more)
        {

        }

        /// <summary>
        /// Filled by binding from the view model so that OnOrientationChanged can run it without
        /// reaching into the view model.
        /// </summary>
        public ISafeAsyncCommand ShowFullScreenBarcodeCommand { get; set; }

        public override void OnResume()
        {
            base.OnResume();
            // Listening starts only while the fragment is resumed, so rotations while it is paused
            // or in the background do not open the barcode.
            _orientationChangedEventListener?.Enable();
        }

        public override void OnPause()
        {
            base.OnPause();
            _orientationChangedEventListener?.Disable();
            // Removes any context menu still on screen so it does not stay open after the fragment
            // is left.
            _contextActionsAwareView.RemoveMenu();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The subscription is released before the listener it subscribes to is disabled
                // and disposed.
                DisposeOrientationEventListenerOrientationChangedSubscription();
                DisposeOrientationEventListener();
                _contextActionsAwareView?.Dispose(disposing);
            }

            base.Dispose(disposing);
        }

        protected override void InitView()
        {
            base.InitView();

            _recyclerView = View.FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.more_recyclerView);
            // A linear layout manager (judging by its name, one without item animations) is set
            // before the items binding attaches the adapter.
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
            _recyclerView.SetLayoutManager(layoutManager);

            _versionTextView = View.FindViewById<TextView>(Resource.Id.fragment_project_label_textview);

            InitOrientationEventListener();

            _contextActionsAwareView = new ContextActionsAwareView<IGenericContextActionEntity<ContextOptionType>, Assistant.ViewModel.Abstract.ContextActions.Items.EnumContextActionItemViewModel<ContextOptionType>, OpenContextMenuInteractionArgs<IGenericContextActionEntity<ContextOptionType>, Assistant.ViewModel.Abstract.ContextActions.Items.EnumContextActionItemViewModel<ContextOptionType>, ContextOptionType>, ContextOptionType>(View as Android.Views.ViewGroup, GetLayoutParamsFunc);
        }

        protected override void CreateBindings(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<MvvmCross.Platforms.Android.Views.IMvxFragmentView<MoreViewModel>, MoreViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Each item view model type is mapped to its own view holder and layout.
            // OptionItemViewModel with adapter_more_option is the default row type, and the
            // BindItem calls add profile, market, separator, no-role and category rows.
            bindingSet.Bind(_recyclerView.BindMultiItems<RecyclerViewBindableAdapter, OptionItemViewModel, OptionViewHolder>(BindingContext, Resource.Layout.adapter_more_option)
                      .BindItem<ProfileItemViewModel, ProfileViewHolder>(Resource.Layout.adapter_more_profile)
                      .BindItem<MarketOptionItemViewModel, MarketOptionViewHolder>(Resource.Layout.adapter_more_market)
                      .BindItem<SeparatorItemViewModel, SeparatorItemViewHolder>(Resource.Layout.adapter_separator)
                      .BindItem<NoRoleItemViewModel, NoRoleViewHolder>(Resource.Layout.adapter_more_noRole)
                      .BindItem<OptionCategoryItemViewModel, OptionCategoryViewHolder>(Resource.Layout.adapter_more_optionCategory))
                      .For(v => v.ItemsSource).To(vm => vm.OptionsList);
            bindingSet.Bind(_recyclerView).For(v => v.ItemClick).To(vm => vm.OptionSelectedCommand);
            bindingSet.Bind(_versionTextView).To(vm => vm.Version);
            bindingSet.Bind(this).For(v => v.ShowFullScreenBarcodeCommand).To(vm => vm.ShowFullScreenBarcodeCommand);
            bindingSet.Bind(_contextActionsAwareView).For(v => v.OpenContextMenuInteraction).To(vm => vm.MoreContextActionsViewModel.OpenContextMenuInteraction);
            bindingSet.Bind(_contextActionsAwareView).For(v => v.MenuItemSelectedCommand).To(vm => vm.MoreContextActionsViewModel.MenuItemSelectedCommand);
        }

        private void InitOrientationEventListener()
        {
            _orientationChangedEventListener = new OrientationChangedEventListener(Activity);
            _orientationChangedSubscription = _orientationChangedEventListener
                .WeakSubscribe<OrientationChangedEventListener, Orientation>(nameof(OrientationChangedEventListener.OrientationChanged), OnOrientationChanged);
        }

        private void OnOrientationChanged(object sender, Orientation orientation)
        {
            // Does nothing unless the host is TabsRootActivity, because the check needs its
            // ViewPager.
            if (Activity as TabsRootActivity is not { } tabsRootActivity)
                return;

            // Portrait never opens the barcode. Other values still reach the checks below, which
            // only act on Landscape.
            if (orientation == Orientation.Portrait)
                return;

            if (tabsRootActivity.ViewPager?.Adapter is not MvxCachingFragmentStatePagerAdapter viewPagerAdapter)
                return;

            // Finds this fragment's page from the adapter's fragment list. If no entry matches,
            // FindIndex returns -1, which never equals a page index, so nothing runs.
            var moreFragmentIndex = viewPagerAdapter.FragmentsInfo.FindIndex(f => f.FragmentType == typeof(MoreFragment));
            // The barcode opens only when this tab is the page on screen, so rotating while
            // another tab is shown has no effect.
            if (tabsRootActivity.ViewPager.CurrentItem == moreFragmentIndex && orientation == Orientation.Landscape)
                ShowFullScreenBarcodeCommand?.ExecuteAsync(false);
        }

        private void DisposeOrientationEventListenerOrientationChangedSubscription()
        {
            _orientationChangedSubscription?.Dispose();
            _orientationChangedSubscription = null;
        }

        private void DisposeOrientationEventListener()
        {
            _orientationChangedEventListener?.Disable();
            _orientationChangedEventListener?.Dispose();
            _orientationChangedEventListener = null;
        }

        /// <summary>
        /// Positions the context menu so its top and right edges line up with the menu_context_menu
        /// button, using the button's window coordinates. For example, with the button at x=900, 96
        /// px wide, and a 600 px menu, MarginStart = 900 - 600 + 96 = 396. The menu then spans 396
        /// to 996, matching the button's right edge at 996.
        /// </summary>
        private FrameLayout.LayoutParams GetLayoutParamsFunc(OpenContextMenuInteractionArgs<IGenericContextActionEntity<ContextOptionType>,
                                                            Assistant.ViewModel.Abstract.ContextActions.Items.EnumContextActionItemViewModel<ContextOptionType>, ContextOptionType> args)
        {
            int[] coordinates = new int[2];
            var chooseMoreButton = View.FindViewById<ImageView>(Resource.Id.menu_context_menu);
            chooseMoreButton.GetLocationInWindow(coordinates);
            int width = Resource.Dimension.fragment_more_context_menu_width.GetIntDimen();

            var param = new FrameLayout.LayoutParams(width, FrameLayout.LayoutParams.WrapContent);
            param.TopMargin = coordinates[1];
            param.MarginStart = coordinates[0] - width + chooseMoreButton.Width;

            return param;
        }
    }
}
