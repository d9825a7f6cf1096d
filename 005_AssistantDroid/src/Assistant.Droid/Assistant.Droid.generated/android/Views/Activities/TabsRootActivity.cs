/*
 * Root screen that hosts a tab strip over a view pager whose swiping is locked. InitView finds
 * both views and locks the pager. CreateBindings ties the current page two-way to
 * SelectedTabIndex, hides the tabs while loading and takes the language-change interaction.
 * ExtendedOnCreate starts ShowInitialViewModelsCommand and then StyleTabs. StyleTabs picks up the
 * pager adapter, subscribes to page changes, and sets localized titles and icons from each
 * fragment's MvxTabLayoutPresentationAttribute. A language change runs StyleTabs again, and every
 * page change dismisses the snackbar in the tab being left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Google.Android.Material.Tabs;
using Assistant.Droid.Extensions;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Droid.Views.Fragments.Abstract;
using Assistant.Resources;
using Assistant.ViewModel;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.Attributes;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Views.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.ViewPager;
using MvvmCross.Platforms.Android.WeakSubscription;
using MvvmCross.ViewModels;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;
using AndroidX.ViewPager.Widget;
using PageSelectedEventArgs = AndroidX.ViewPager.Widget.ViewPager.PageSelectedEventArgs;
using Google.Android.Material.Badge;

namespace Assistant.Droid.Views.Activities
{
    [CleanStack]
    [MvxActivityPresentation]
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing)]
    public class TabsRootActivity : DoublePressExitBaseActivity<TabsRootViewModel>
    {
        /// <summary>
        /// Size in dp; SetTabIconSize converts it with ToDp before applying it.
        /// </summary>
        private const int TabIconSize = 32;
        /// <summary>
        /// Keys match the Title resource keys in the tab presentation attributes. A tab whose title
        /// is missing here gets text but no icon.
        /// </summary>
        private readonly Dictionary<string, int> _tabIconsMapping = new Dictionary<string, int>
        {
            { "ScannerText", Resource.Drawable.ic_icons_scan },
            { "CartText", Resource.Drawable.ic_icons_tab_cart },
            { "DocsText", Resource.Drawable.ic_icons_tab_documents },
            { "OnlineOrdersTabName", Resource.Drawable.ic_icons_tab_network_orders },
            { "DocumentTypePriceLabelText", Resource.Drawable.ic_icons_tab_price_tag },
            { "MoreText", Resource.Drawable.ic_icons_tab_extra },
            { "OneTimePasscode", Resource.Drawable.ic_icons_otp }
        };

        /// <summary>
        /// Index of the page shown before the current selection. It starts at 0, the first tab, and
        /// is used to find the fragment being left.
        /// </summary>
        private int _previousPageIndex;
        private IMvxInteraction _languageChangedInteraction;
        private IDisposable _languageChangedWeakSubscription;
        private IDisposable _viewPagerPageSelectedSubscription;
        private MvxCachingFragmentStatePagerAdapter _mvxCachingFragmentStatePagerAdapter;
        public TabsRootActivity() : base(Resource.Layout.activity_navigation_host)
        {
        }

        public TabLayout TabLayout { get; private set; }
        public LockableViewPager ViewPager { get; private set; }
        /// <summary>
        /// The setter drops any earlier subscription before subscribing to the new interaction. The
        /// weak subscription keeps the interaction from holding this activity alive.
        /// </summary>
        public IMvxInteraction LanguageChangedInteraction
        {
            get => _languageChangedInteraction;
            set
            {
                if (_languageChangedInteraction != null)
                {
                    DisposeLanguageChangedSubscription();
                }

                _languageChangedInteraction = value;
                _languageChangedWeakSubscription = _languageChangedInteraction.WeakSubscribe<IMvxInteraction>(nameof(IMvxInteraction.Requested), OnLanguageChanged);
            }
        }

        /// <summary>
        /// When a global back action is set, it fully replaces the back handling of the base class.
        /// </summary>
        public override void OnBackPressed()
        {
            if(BackPressedExtensions.BackPressedAction != null)
            {
                BackPressedExtensions.BackPressedAction();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeLanguageChangedSubscription();
                DisposeViewPagerSubscription();
            }
            base.Dispose(disposing);
        }
        protected override void InitView()
        {
            base.InitView();
            InitTabLayout();
            InitViewPager();
        }
        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<TabsRootViewModel>,
            TabsRootViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            bindingSet
                .Bind(this)
                .For(v => v.LanguageChangedInteraction)
                .To(vm => vm.LanguageChangedInteraction)
                .OneWay();
            // Two-way, so selecting a tab updates SelectedTabIndex and the view model can switch
            // tabs by setting it.
            bindingSet
                .Bind(ViewPager)
                .For(v => v.CurrentItem)
                .To(vm => vm.SelectedTabIndex)
                .Mode(MvvmCross.Binding.MvxBindingMode.TwoWay);
            // Hides the tab strip while IsLoading is true.
            bindingSet
                .Bind(TabLayout)
                .For(v => v.BindHidden())
                .To(vm => vm.IsLoading);
        }
        protected override void ExtendedOnCreate(Bundle bundle)
        {
            // The command is not awaited, and StyleTabs runs right after. If the pager has no
            // caching adapter at that moment, InitViewPagerAdapter throws
            // ShouldNotBeNullException.
            ViewModel?.ShowInitialViewModelsCommand?.ExecuteAsync();
            if (ViewModel != null)
            {
                StyleTabs();
            }
        }
        private void InitTabLayout()
        {
            TabLayout = FindViewById<TabLayout>(Resource.Id.tab_layout);
        }
        private void InitViewPager()
        {
            ViewPager = FindViewById<LockableViewPager>(Resource.Id.viewpager_fragment_container);
            if (ViewPager == null)
            {
                return;
            }
            // With swiping locked, pages change only through tab selection or the bound index.
            ViewPager.SwipeLocked = true;
        }
        private void InitViewPagerAdapter()
        {
            // Caches the adapter after the first successful lookup.
            if (_mvxCachingFragmentStatePagerAdapter == null)
            {
                _mvxCachingFragmentStatePagerAdapter = ViewPager?.Adapter
                        as MvxCachingFragmentStatePagerAdapter;
            }

            if (_mvxCachingFragmentStatePagerAdapter == null)
            {
                throw new ShouldNotBeNullException(nameof(_mvxCachingFragmentStatePagerAdapter));
            }
            if (ViewPager == null)
            {
                throw new ShouldNotBeNullException(nameof(ViewPager));
            }
            // Keeps every tab's fragment alive. For example, with 5 tabs, 5 offscreen pages are
            // retained, so switching tabs does not rebuild them.
            ViewPager.OffscreenPageLimit = _mvxCachingFragmentStatePagerAdapter.FragmentsInfo.Count;
            _viewPagerPageSelectedSubscription = ViewPager
                .WeakSubscribe<LockableViewPager, 
                PageSelectedEventArgs>(nameof(ViewPager.PageSelected), OnViewPagerPageSelected);
        }

        private void OnViewPagerPageSelected(object sender, PageSelectedEventArgs e)
        {
            // Uses the stored previous index to get that tab's fragment tag. If the tab hosts
            // child fragments, the topmost one dismisses its snackbar; otherwise the tab fragment
            // itself does, if it implements the interface. Example: moving from tab 0 to tab 2
            // clears tab 0's snackbar and stores 2.
            var previousTabInfo = _mvxCachingFragmentStatePagerAdapter?.FragmentsInfo[_previousPageIndex];
            var previousFragment = SupportFragmentManager.FindFragmentByTag(previousTabInfo.Tag);

            if (previousFragment?.ChildFragmentManager.Fragments.Count > 0
                && previousFragment.ChildFragmentManager.Fragments.Last() is ISnackbarContainingFragment childFragment)
            {
                childFragment.DismissSnackbar();
            }
            else
            {
                (previousFragment as ISnackbarContainingFragment)?.DismissSnackbar();
            }

            _previousPageIndex = e.Position;
        }
        private void StyleTabs()
        {
            InitViewPagerAdapter();
            // If the adapter were null, the lifted comparison would be false and the loop would
            // not run.
            for (var index = 0; index < _mvxCachingFragmentStatePagerAdapter?.FragmentsInfo.Count; index++)
            {
                // The cast expects each tab fragment type to carry
                // MvxTabLayoutPresentationAttribute.
                var presentationAttribute = (MvxTabLayoutPresentationAttribute)_mvxCachingFragmentStatePagerAdapter
                    .FragmentsInfo[index].FragmentType
                    .GetCustomAttribute(typeof(MvxTabLayoutPresentationAttribute));
                if (presentationAttribute.Title.IsNotEmpty())
                {
                    // The title is a resource key resolved with the current Strings.Culture, so
                    // running this again after a language change yields the new text.
                    var tabTitle = Strings.ResourceManager.GetString(presentationAttribute.Title, Strings.Culture);
                    var tab = TabLayout?.GetTabAt(index);
                    tab?.SetText(tabTitle);
                    if(_tabIconsMapping.TryGetValue(presentationAttribute.Title, out var iconId))
                    {
                        tab?.SetIcon(iconId);
                        SetTabIconSize(tab);
                    }
                }
            }
        }
        /// <summary>
        /// Resizes the tab view's first child, which is taken to be the icon, to a centered
        /// TabIconSize square. The call comes after SetIcon has populated it.
        /// </summary>
        private static void SetTabIconSize(TabLayout.Tab tab)
        {
            var width = TabIconSize.ToDp();
            var height = TabIconSize.ToDp();
            var imageLayoutParams = new Android.Widget.LinearLayout.LayoutParams(width, height)
            {
                Gravity = Android.Views.GravityFlags.Center,
            };
            var imageView = tab.View.GetChildAt(0);
            if (imageView != null)
            {
                imageView.LayoutParameters = imageLayoutParams;
            }
        }
        /// <summary>
        /// Nulling the field makes a repeat call do nothing.
        /// </summary>
        private void DisposeLanguageChangedSubscription()
        {
            _languageChangedWeakSubscription?.Dispose();
            _languageChangedWeakSubscription = null;
        }
        /// <summary>
        /// Nulling the field makes a repeat call do nothing.
        /// </summary>
        private void DisposeViewPagerSubscription()
        {
            _viewPagerPageSelectedSubscription?.Dispose();
            _viewPagerPageSelectedSubscription = null;
        }
        /// <summary>
        /// Raised through the weak subscription and reapplies the localized tab titles and icons.
        /// </summary>
        private void OnLanguageChanged(object sender, System.EventArgs eventArgs)
        {
            StyleTabs();
        }
    }
}
