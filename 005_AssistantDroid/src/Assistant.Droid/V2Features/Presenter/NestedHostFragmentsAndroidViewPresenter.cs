/*
 * An MvvmCross Android view presenter built on CleanStackPresenter that keeps its own ordered list
 * of live activities: an activity is added on OnCreate and removed on OnDestroy or after a
 * successful close. That list supplies a fallback fragment manager, and it feeds the node factory,
 * which builds the navigation tree used to answer pop hints. When a fragment host is given as
 * CurrentTabFragment, it is resolved at request time to the selected tab's fragment in
 * TabsRootActivity or to the top fragment of TradeDocumentEditDetailsActivity. Pop hints close
 * newer activities newest-first and then close child fragments through their view models'
 * CloseCommand. View pager and tab layout requests add pages to a caching adapter and fall back to
 * a clear-stack navigation to TabsRootViewModel on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Assistant.Droid.Presenter.NavigationNodes;
using Assistant.Droid.Presenter.NodeFactory;
using Assistant.Droid.Views.Activities;
using Assistant.Droid.Views.Activities.TradeDocuments;
using Assistant.Droid.Views.Fragments;
using Assistant.Droid.Views.Fragments.OnlineOrders;
using Assistant.Droid.Views.Fragments.PriceTags;
using Assistant.Droid.Views.Fragments.ProductDetails;
using Assistant.Droid.Views.Fragments.Scan;
using Assistant.Extensions;
using Assistant.ViewModel;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using RENRILIO.Extensions;
using RENRILIO.IoC.Abstract;
using RENRILIO.MVVM.Navigation.Managers;
using RENRILIO.Reporting;
using RENRILIO.UI.Platforms.Droid.Presenters;
using RENRILIO.ViewModel;
using Google.Android.Material.Tabs;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Exceptions;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Platforms.Android.Views.ViewPager;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace Assistant.Droid.Presenter
{
    public class NestedHostFragmentsAndroidViewPresenter : CleanStackPresenter
    {
        private const int ActivityAppearingDelay = 100;
        /// <summary>
        /// Turns the activity list into a tree of ActivityNode and FragmentNode entries, which the
        /// pop handling searches for the view model to pop to.
        /// </summary>
        private readonly INodeFactory               _nodeFactory;
        /// <summary>
        /// Ordered oldest to newest by OnCreate, so the last entry is the most recently created
        /// activity. CloseActivities slices it by position, and several lookups take the first
        /// match, which is the oldest instance of a type.
        /// </summary>
        private readonly List<Android.App.Activity> _activitiesNavigationStack;

        /// <summary>
        /// Captured only when ScanFragment is presented as a view pager page. CloseRootTabItems
        /// later empties the adapter of this pager.
        /// </summary>
        private ViewPager? _viewPager;
        /// <summary>
        /// Becomes true the first time TabsRootActivity is shown. Any later show of
        /// TabsRootActivity sees it set and resets the tab pages first.
        /// </summary>
        private bool       _isTabsRootActivityInitialized;

        public NestedHostFragmentsAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
            : base(androidViewAssemblies)
        {
            _activitiesNavigationStack = new();
            
            _nodeFactory = new NodeFactory.NodeFactory();
            // Pop-to-root hints are rewritten as pop hints targeting TabsRootViewModel, so both
            // hint types end in HandlePopPresentationHint.
            AddPresentationHintHandler<MvxPopToRootPresentationHint>(HandlePopToRootPresentationHint);
            AddPresentationHintHandler<MvxPopPresentationHint>(HandlePopPresentationHint);
        }

        /// <summary>
        /// Uses the base manager when there is one; otherwise it falls back to the newest tracked
        /// activity that is still alive.
        /// </summary>
        protected override FragmentManager? CurrentFragmentManager => GetLastUsedActivitySupportedFragmentManager();

        /// <summary>
        /// CurrentTabFragment works as a placeholder host type. The attribute returned by the base
        /// is changed in place so that nested navigation lands inside whichever tab is selected at
        /// the moment of the request.
        /// </summary>
        public override MvxBasePresentationAttribute? GetPresentationAttribute(MvxViewModelRequest request)
        {
            MvxBasePresentationAttribute? attribute = base.GetPresentationAttribute(request);

            if (attribute is MvxFragmentPresentationAttribute fragmentAttribute
                && fragmentAttribute.FragmentHostViewType == typeof(CurrentTabFragment))
            {
                fragmentAttribute.FragmentHostViewType = GetCurrentTabFragmentType();
            }

            return attribute;
        }

        protected override Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            Intent intent = base.CreateIntentForRequest(request);

            // The presentation value must be exactly the string "True"; any other casing or value
            // leaves the intent flags unchanged.
            if (request.PresentationValues?.ContainsKey("ClearBackStackWithNewTask") == true
                && request.PresentationValues["ClearBackStackWithNewTask"] == "True")
            {
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.ClearTask);
            }

            return intent;
        }

        /// <summary>
        /// Tries several lookups in order: the base lookup for the requested type, then
        /// OnlineOrdersRootFragment inside TabsRootActivity. Next it checks the top child
        /// back-stack fragment of the current tab host, which is returned whatever type was
        /// requested. Last comes the base lookup again.
        /// </summary>
        protected override Fragment? GetFragmentByViewType(Type type)
        {
            Fragment? fragment = base.GetFragmentByViewType(type);
            if (fragment != null)
            {
                return fragment;
            }

            // OnlineOrdersRootFragment lives in TabsRootActivity's fragment manager, so it is
            // searched there even when another activity is current.
            if (type == typeof(OnlineOrdersRootFragment))
            {
                fragment = GetOnlineOrdersRootFragment(type);
                if (fragment != null)
                {
                    return fragment;
                }
            }

            Type fragmentType = GetCurrentTabFragmentType();

            fragment = base.GetFragmentByViewType(fragmentType);

            // Example: the selected tab's fragment has 3 child back-stack entries. Entry 2 is
            // read, and the child fragment whose tag equals that entry's name is returned. This
            // depends on child transactions being added to the back stack under their fragment
            // tag.
            if (fragment?.ChildFragmentManager.BackStackEntryCount > 0)
            {
                FragmentManager.IBackStackEntry fm = fragment.ChildFragmentManager.GetBackStackEntryAt(
                    fragment.ChildFragmentManager.BackStackEntryCount - 1);
                fragment = fragment.ChildFragmentManager.FindFragmentByTag(fm.Name);
                return fragment;
            }

            return base.GetFragmentByViewType(type);
        }

        /// <summary>
        /// Finds the host through GetFragmentByViewType, so a CurrentTabFragment host can resolve
        /// to a tab's top child fragment. The new fragment is then committed into that host's child
        /// fragment manager.
        /// </summary>
        protected override void ShowNestedFragment(Type view,
                                                   MvxFragmentPresentationAttribute attribute,
                                                   MvxViewModelRequest request)
        {
            ValidateArguments(view, attribute, request);

            Type? fragmentHostType = attribute.FragmentHostViewType;
            Fragment? fragmentHost = GetFragmentByViewType(fragmentHostType);
            if (fragmentHost == null)
            {
                RenrilioLogger.Warn<NestedHostFragmentsAndroidViewPresenter>(
                    $"Fragment host not found when trying to show View {view.Name} as Nested Fragment. FragmentHostViewType: '{fragmentHostType?.Name}'. " +
                    $"CurrentFragmentManager: {CurrentFragmentManager?.GetType()?.Name} BackStackEntryCount: {CurrentFragmentManager?.BackStackEntryCount}" +
                    $"CurrentActivity: {CurrentActivity?.GetType()?.Name}");
                // Clearing the host type on the shared attribute makes ShowFragment present the
                // view as a plain fragment of the current activity instead of failing.
                attribute.FragmentHostViewType = null;
                ShowFragment(view, attribute, request);

                return;
            }

            // A host that is not visible is only traced; the transaction is still performed on its
            // child manager.
            if (!fragmentHost.IsVisible)
            {
                RenrilioLogger.Trace(GetType(),
                                $"Fragment host is not visible when trying to show View {view.Name} as Nested Fragment");
            }

            PerformShowFragmentTransaction(fragmentHost.ChildFragmentManager, attribute, request);
        }

        /// <summary>
        /// Returns PriceTagsToPrintFragment unless a more specific host can be found, including
        /// when the current activity is neither tabs root nor trade document editing.
        /// </summary>
        private Type GetCurrentTabFragmentType()
        {
            Type fragmentType = typeof(PriceTagsToPrintFragment);

            if (CurrentActivity is TabsRootActivity tabsRootActivity)
            {
                int? currentTabIndex = tabsRootActivity.TabLayout?.SelectedTabPosition;
                if (!currentTabIndex.HasValue)
                {
                    return fragmentType;
                }

                // The selected tab position is used as an index into the activity's fragment list,
                // which assumes the list is in tab order. Example: tab 1 selected with fragments
                // [A, B, C] gives type B; tab 5 gives the default.
                IList<Fragment>? fragments = CurrentActivity.SupportFragmentManager.Fragments;
                Fragment? currentFragment = fragments.ElementAtOrDefault(currentTabIndex.Value);

                if(currentFragment is null)
                {
                    return fragmentType;
                }

                fragmentType = currentFragment.GetType();
            }
            else if (CurrentActivity is TradeDocumentEditDetailsActivity)
            {
                // The newest fragment of the trade document activity is the host; with no
                // fragments, SearchProductsByScanFragment is the default.
                Fragment? topFragment = CurrentActivity.SupportFragmentManager.Fragments.LastOrDefault();
                fragmentType = topFragment is null
                    ? typeof(SearchProductsByScanFragment)
                    : topFragment.GetType();
            }

            return fragmentType;
        }

        /// <summary>
        /// These overloads chain so the ArgumentNullException names the first null argument,
        /// checked in the order view, attribute, request.
        /// </summary>
        private static void ValidateArguments(Type view,
                                              MvxBasePresentationAttribute attribute,
                                              MvxViewModelRequest request)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            ValidateArguments(attribute, request);
        }

        private static void ValidateArguments(MvxBasePresentationAttribute attribute, MvxViewModelRequest request)
        {
            ValidateArguments(attribute);
            ValidateArguments(request);
        }

        private static void ValidateArguments(MvxBasePresentationAttribute attribute)
        {
            if (attribute == null)
            {
                throw new ArgumentNullException(nameof(attribute));
            }
        }

        private static void ValidateArguments(MvxViewModelRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
        }

        /// <summary>
        /// Keeps the Animated flag of the original hint.
        /// </summary>
        private Task<bool> HandlePopToRootPresentationHint(MvxPopToRootPresentationHint hint)
        {
            return HandlePopPresentationHint(new MvxPopPresentationHint(typeof(TabsRootViewModel), hint.Animated));
        }

        /// <summary>
        /// Returns false when the target view model is not in the tracked tree, so nothing is
        /// closed in that case.
        /// </summary>
        private async Task<bool> HandlePopPresentationHint(MvxPopPresentationHint hint)
        {
            // In case we close TabsRootActivity, we wouldn't be able to recreate it
            // so fragments have to be removed instead
            if (CurrentActivity != null && CurrentActivity.GetType() == typeof(TabsRootActivity)
                && hint.ViewModelToPopTo == typeof(TabsRootViewModel))
            {
                try
                {
                    // Only the first top-level fragment that has children is cleared; the loop
                    // stops after it. The result is true even when no fragment had children.
                    foreach (Fragment fragment in CurrentFragmentManager.Fragments)
                    {
                        if (fragment.ChildFragmentManager.Fragments.Any())
                        {
                            CloseChildFragments(fragment);
                            break;
                        }
                    }

                    return true;
                }
                catch (Exception e)
                {
                    e.Handle();

                    return false;
                }
            }

            // The tree is rebuilt from the current activity list on every hint, so it reflects
            // activities created or destroyed since the last pop.
            ActivityNode[] navigationNodeTree = _nodeFactory.ProduceNavigationTree(in _activitiesNavigationStack,
                                                                                  ViewModelTypeFinder);

            IViewNode? node = GetNodeFromNodeTree(hint.ViewModelToPopTo, navigationNodeTree);

            if (node is null)
            {
                return false;
            }

            return await PopNodesToSpecificNode(node);
        }

        /// <summary>
        /// Returns false for a null or detached parent or one without children. A failure while
        /// closing is handled here and also yields false, and any siblings after the failing
        /// fragment are left open.
        /// </summary>
        private bool CloseChildFragments(Fragment? parentFragment)
        {
            try
            {
                if (parentFragment is null || parentFragment.IsDetached)
                {
                    return false;
                }

                var childFragments = parentFragment.ChildFragmentManager.Fragments;
                if (childFragments.Count == 0)
                {
                    return false;
                }

                // Children are closed newest-first, the reverse of the manager's list order.
                foreach (Fragment nestedFragment in childFragments.Reverse())
                {
                    CloseFragment(nestedFragment);
                }

                return true;
            }
            catch (Exception e)
            {
                e.Handle();

                return false;
            }
        }

        /// <summary>
        /// An activity node closes every activity above it. A fragment node also closes every
        /// activity above its parent activity, then closes that fragment's children, so the target
        /// fragment itself stays on screen. That branch reports true whatever the closing calls
        /// returned.
        /// </summary>
        private async Task<bool> PopNodesToSpecificNode(IViewNode? node)
        {
            if (node is ActivityNode activityNode)
            {
                return await CloseActivities(activityNode.Activity.GetType());
            }

            if (node is FragmentNode fragmentNode)
            {
                await CloseActivities(fragmentNode.ParentActivityNode.Activity.GetType());
                CloseChildFragments(fragmentNode.Fragment);

                return true;
            }

            return false;
        }

        /// <summary>
        /// The page is added first; a false result, as when the host activity must be shown first,
        /// ends here without wiring the tabs.
        /// </summary>
        protected override async Task<bool> ShowTabLayout(Type view,
                                                          MvxTabLayoutPresentationAttribute attribute,
                                                          MvxViewModelRequest request)
        {
            try
            {
                ValidateArguments(view, attribute, request);

                if (await ShowViewPagerFragment(view, attribute, request).ConfigureAwait(true) == false)
                {
                    return false;
                }

                ViewPager? viewPager = null;
                TabLayout? tabLayout = null;

                // Views found in the host fragment are replaced by those of the host activity
                // whenever an activity host view model is set and that activity is alive.
                if (attribute.FragmentHostViewType != null)
                {
                    Fragment? fragment = GetFragmentByViewType(attribute.FragmentHostViewType);

                    viewPager = fragment?.View?.FindViewById<ViewPager>(attribute.ViewPagerResourceId);
                    tabLayout = fragment?.View?.FindViewById<TabLayout>(attribute.TabLayoutResourceId);
                }

                AndroidX.AppCompat.App.AppCompatActivity? tabLayoutActivity = GetTabLayoutActivity(attribute);
                if (tabLayoutActivity.IsActivityAlive())
                {
                    if (attribute?.ActivityHostViewModelType != null)
                    {
                        viewPager = tabLayoutActivity?.FindViewById<ViewPager>(attribute.ViewPagerResourceId);
                        tabLayout = tabLayoutActivity?.FindViewById<TabLayout>(attribute.TabLayoutResourceId);
                    }
                }

                // A missing ViewPager or TabLayout becomes an MvxException so it reaches the same
                // recovery as the other failures below.
                if (viewPager == null || tabLayout == null)
                {
                    throw new MvxException($"ViewPager or TabLayout not found, attribute: {attribute}");
                }

                // Ties the tab strip to the pager so tab titles come from the adapter pages added
                // in ShowViewPagerFragment.
                tabLayout.SetupWithViewPager(viewPager);

                return true;
            }
            catch (MvxException mvxException)
            {
                return await HandleTabLayoutExceptionsAsync(mvxException);
            }
            catch (NullReferenceException e)
            {
                return await HandleTabLayoutExceptionsAsync(e);
            }
        }

        protected override Task<bool> ShowViewPagerFragment(Type view,
                                                            MvxViewPagerFragmentPresentationAttribute attribute,
                                                            MvxViewModelRequest request)
        {
            // Captured before validation, so the ScanFragment pager is remembered even if the rest
            // of this method fails.
            if (view.Equals(typeof(ScanFragment)))
            {
                _viewPager = FindViewPagerInFragmentPresentation(attribute);
            }

            try
            {
                ValidateArguments(view, attribute, request);

                // With neither a host fragment nor a host activity given, the attribute is pinned
                // to the current activity's view model, making the current activity the host.
                if (attribute.FragmentHostViewType == null
                    && (attribute is MvxFragmentPresentationAttribute fragmentPresentationAttribute)
                    && fragmentPresentationAttribute.ActivityHostViewModelType == null)
                {
                    fragmentPresentationAttribute.ActivityHostViewModelType = GetCurrentActivityViewModelType();
                }

                ViewPager? viewPager = null;
                FragmentManager? fragmentManager = null;
                if (attribute.FragmentHostViewType != null)
                {
                    Fragment? fragment = GetFragmentByViewType(attribute.FragmentHostViewType);
                    if (fragment == null)
                    {
                        throw new MvxException("Fragment not found", attribute.FragmentHostViewType.Name);
                    }

                    if (fragment.View == null)
                    {
                        throw new MvxException(
                            "Fragment.View is null. Please consider calling Navigate later in your code",
                            attribute.FragmentHostViewType.Name);
                    }

                    viewPager = fragment.View.FindViewById<ViewPager>(attribute.ViewPagerResourceId);
                    fragmentManager = fragment.ChildFragmentManager;
                }

                // When an activity host is named, its fragment manager replaces any found through
                // a host fragment. If the current tracked host has a different view model, the
                // request is stored in PendingRequest and the host activity is shown instead,
                // returning false.
                if (attribute.ActivityHostViewModelType != null)
                {
                    AndroidX.AppCompat.App.AppCompatActivity? hostActivity = GetTabLayoutActivity(attribute);
                    Type? viewModelType = hostActivity != null
                        ? GetViewModelTypeFromViewType(hostActivity.GetType())
                        : GetCurrentActivityViewModelType();

                    if (attribute.ActivityHostViewModelType != viewModelType)
                    {
                        PendingRequest = request;
                        ShowHostActivity(attribute);

                        return Task.FromResult(false);
                    }

                    AndroidX.AppCompat.App.AppCompatActivity? tabLayoutActivity = GetTabLayoutActivity(attribute);
                    if (tabLayoutActivity.IsActivityAlive())
                    {
                        viewPager = tabLayoutActivity.FindViewById<ViewPager>(attribute.ViewPagerResourceId);
                    }

                    // Falls back to the current fragment manager when no tab layout activity is
                    // available.
                    fragmentManager = tabLayoutActivity?.SupportFragmentManager ?? CurrentFragmentManager!;
                }

                if (viewPager == null)
                {
                    throw new MvxException($"ViewPager not found, attribute:{attribute}");
                }

                // With no explicit tag, the fragment's Java class name is used, the same naming
                // GetOnlineOrdersRootFragment searches by.
                string tag = attribute.Tag ?? MvxFragmentExtensions.FragmentJavaName(attribute.ViewType);

                var newFragmentInformation = new MvxViewPagerFragmentInfo(attribute.Title,
                                                                          tag,
                                                                          attribute.ViewType,
                                                                          request);

                // Reusing the adapter appends the page after the existing ones; otherwise a new
                // adapter starts with this single page and replaces whatever adapter the pager
                // had.
                if (viewPager.Adapter is MvxCachingFragmentStatePagerAdapter cachingAdapter)
                {
                    cachingAdapter.FragmentsInfo.Add(newFragmentInformation);
                    cachingAdapter.NotifyDataSetChanged();
                }
                else
                {
                    AndroidX.AppCompat.App.AppCompatActivity? tabLayoutActivity = GetTabLayoutActivity(attribute);
                    viewPager.Adapter = new MvxCachingFragmentStatePagerAdapter(tabLayoutActivity, fragmentManager,
                                                                                new List<MvxViewPagerFragmentInfo>
                                                                                    { newFragmentInformation });
                }

                return Task.FromResult(true);
            }
            catch (MvxException mvxException)
            {
                return HandleTabLayoutExceptionsAsync(mvxException);
            }
            catch (NullReferenceException e)
            {
                return HandleTabLayoutExceptionsAsync(e);
            }
        }

        /// <summary>
        /// Tracks creation and destruction only; other lifecycle states leave the list unchanged.
        /// The direct cast requires every reported activity to be an MvxActivity.
        /// </summary>
        protected override void ActivityLifetimeListenerOnActivityChanged(
            object? sender, MvxActivityEventArgs e)
        {
            base.ActivityLifetimeListenerOnActivityChanged(sender, e);

            var activity = (MvxActivity)e.Activity;
            switch (e.ActivityState)
            {
                case MvxActivityState.OnCreate:
                    _activitiesNavigationStack.Add(activity);
                    break;
                case MvxActivityState.OnDestroy:
                    if (_activitiesNavigationStack.Contains(activity))
                    {
                        _activitiesNavigationStack.Remove(activity);
                    }

                    break;
            }
        }

        /// <summary>
        /// When TabsRootActivity is shown again after a pager was captured, its pages are torn down
        /// and the activity list is emptied before the base starts the activity. The new instance's
        /// OnCreate then becomes the first entry. The flag ends up true either way.
        /// </summary>
        protected override async Task<bool> ShowActivity(Type view,
                                                         MvxActivityPresentationAttribute attribute,
                                                         MvxViewModelRequest request)
        {
            // reset fragments when returning to tabs container
            if (view.Equals(typeof(TabsRootActivity)))
            {
                if (_isTabsRootActivityInitialized && _viewPager != null)
                {
                    CloseRootTabItems();
                    _isTabsRootActivityInitialized = false;
                    _activitiesNavigationStack.Clear();
                }

                _isTabsRootActivityInitialized = true;
            }

            try
            {
                // Any exception from starting the activity is handled and reported as false.
                return await base.ShowActivity(view, attribute, request);
            }
            catch (Exception e)
            {
                e.Handle();
                return false;
            }
        }

        /// <summary>
        /// The list is only updated when the base reports success; entries are matched by their
        /// view model type, not by instance.
        /// </summary>
        protected override async Task<bool> CloseActivity(IMvxViewModel viewModel,
                                                          MvxActivityPresentationAttribute attribute)
        {
            bool closingResult = await base.CloseActivity(viewModel, attribute);
            if (closingResult)
            {
                _activitiesNavigationStack.RemoveBy(activity =>
                                                        GetViewModelTypeFromViewType(activity.GetType()) ==
                                                        viewModel.GetType());
            }

            return closingResult;
        }

        /// <summary>
        /// Example: list [A, B, C, D] and target type B gives start index 2, so D then C are
        /// finished and B stays. If the type is absent, FindIndex gives -1, so the start is 0 and
        /// the whole list is closed newest-first. Always returns true.
        /// </summary>
        private async Task<bool> CloseActivities(Type activityToCloseType)
        {
            int indexOfActivityToClose
                = _activitiesNavigationStack.FindIndex(activity => activity.GetType() == activityToCloseType) + 1;
            var activitiesNavigationStackArray = _activitiesNavigationStack.ToArray();
            Android.App.Activity[] subArray = activitiesNavigationStackArray[indexOfActivityToClose..];
            Android.App.Activity[] activitiesCollectionToClose = subArray.Reverse().ToArray();
            var shouldOverrideTransition = false;

            foreach (Android.App.Activity itemToClose in activitiesCollectionToClose)
            {
                // Stops at a newer instance of the target type, so with [A, B, C, B, D] only D is
                // closed.
                if (itemToClose.GetType() == activityToCloseType)
                {
                    break;
                }

                // An activity is dropped from the list only when FinishActivity reports true; the
                // removal matches by type, so other instances of that type go too.
                if (await FinishActivity(itemToClose, shouldOverrideTransition))
                {
                    _activitiesNavigationStack.RemoveBy(activity => activity.GetType() == itemToClose.GetType());
                }

                // The first finished activity keeps its normal exit animation; later ones are
                // closed with the transition suppressed so the stack collapses without visible
                // intermediate screens.
                shouldOverrideTransition = true;
            }

            return true;
        }

        /// <summary>
        /// Depth-first, pre-order search: activities in list order, each activity checked before
        /// its fragments. The first match is returned, so the oldest node with the view model type
        /// wins.
        /// </summary>
        private IViewNode? GetNodeFromNodeTree(Type node, ActivityNode[] navigationNodeTree)
        {
            foreach (ActivityNode activityNode in navigationNodeTree)
            {
                if (activityNode.ViewModelType == node)
                {
                    return activityNode;
                }

                if (activityNode.ChildFragmentsNodes.Any())
                {
#pragma warning disable CS8604
                    foreach (FragmentNode childFragmentNode in activityNode.ChildFragmentsNodes)
                    {
                        if (childFragmentNode.ViewModelType == node)
                        {
                            return childFragmentNode;
                        }

                        IViewNode navigationNode =
                            GetNodeFromNodeTree(node, childFragmentNode);

                        if (navigationNode != null)
                        {
                            return navigationNode;
                        }
                    }
#pragma warning restore CS8604
                }
            }

            return null;
        }

        /// <summary>
        /// Children whose view model type text is empty are skipped together with their subtrees.
        /// </summary>
        private IViewNode? GetNodeFromNodeTree(Type node, FragmentNode navigationFragmentNode)
        {
            foreach (FragmentNode childFragmentNode in navigationFragmentNode.ChildFragmentsNodes)
            {
                if (!string.IsNullOrEmpty(childFragmentNode.ViewModelType.ToString()))
                {
                    if (childFragmentNode.ViewModelType == node)
                    {
                        return childFragmentNode;
                    }

                    if (childFragmentNode.ChildFragmentsNodes.Any())
                    {
                        IViewNode? navigationNode = GetNodeFromNodeTree(node, childFragmentNode);
                        if (navigationNode != null)
                        {
                            return navigationNode;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Fragments that are not MvxFragment, or whose view model is not a PageViewModel, are left
        /// open, yet true is still returned. Any failure while closing is rethrown as an
        /// MvxException with a general message.
        /// </summary>
        private bool CloseFragment(Fragment fragment)
        {
            try
            {
                PageViewModel? viewModel = (fragment as MvxFragment)?.ViewModel as PageViewModel;
                viewModel?.CloseCommand.Execute(viewModel);

                return true;
            }
            catch
            {
                throw new MvxException(
                    "Failed to get access to fragment VM to close, check if fragment inherit from PageViewModel");
            }
        }

        /// <summary>
        /// Gives null when no finder is set or no view model maps to the type.
        /// </summary>
        private Type? GetViewModelTypeFromViewType(Type? activityType) =>
            ViewModelTypeFinder?.FindTypeOrNull(activityType);

        /// <summary>
        /// Destroys the view model of every page in the captured pager, then empties the adapter
        /// between StartUpdate and FinishUpdate so the pager drops all pages.
        /// </summary>
        private void CloseRootTabItems()
        {
            IMvxViewModel? GetViewModel(MvxViewPagerFragmentInfo? fragmentInfo)
            {
                // Requests that carry an instance reuse it; other requests have a view model
                // loaded from the request through the container's loader, which is then destroyed
                // and disposed.
                if (fragmentInfo!.Request is MvxViewModelInstanceRequest viewModelInstance)
                {
                    return viewModelInstance.ViewModelInstance;
                }

                IMvxViewModelLoader loader = BaseCompositionRoot.Container.Resolve<IMvxViewModelLoader>();

                return loader.LoadViewModel(fragmentInfo.Request, null, null);
            }

            if (_viewPager?.Adapter is MvxCachingFragmentStatePagerAdapter adapter)
            {
                for (int i = 0; i < adapter?.FragmentsInfo.Count; i++)
                {
                    IMvxViewModel? viewModel = GetViewModel(adapter?.FragmentsInfo[i]);
                    viewModel!.ViewDestroy();
                    viewModel!.DisposeIfDisposable();
                }

                adapter?.StartUpdate(_viewPager);
                adapter?.FragmentsInfo.Clear();
                _viewPager?.Adapter.NotifyDataSetChanged();
                adapter?.FinishUpdate(_viewPager);
            }
        }

        /// <summary>
        /// Recovery happens only while a TabsRootActivity is tracked: the exception is handled and
        /// the app navigates to TabsRootViewModel with a cleared stack. Otherwise the result is
        /// false.
        /// </summary>
        private Task<bool> HandleTabLayoutExceptionsAsync(Exception exception)
        {
            bool needResetToRoot = _activitiesNavigationStack.FirstOrDefault(a => a.GetType() == typeof(TabsRootActivity)) is not null;
            if (!needResetToRoot)
            {
                return Task.FromResult(false);
            }

            exception.Handle();
            if (BaseCompositionRoot.Container.TryResolve(out INavigationManager navigationManager))
            {
                return navigationManager?.NavigateWithClearStackAsync<TabsRootViewModel>()
                    ?? Task.FromResult(false);
            }

            return Task.FromResult(false);
        }

        /// <summary>
        /// Uses the oldest tracked TabsRootActivity and the Java class name tag, which matches
        /// fragments added under their default tag.
        /// </summary>
        private Fragment? GetOnlineOrdersRootFragment(Type type)
        {
            if (_activitiesNavigationStack.FirstOrDefault(a => a.GetType() == typeof(TabsRootActivity)) is not AndroidX.AppCompat.App.AppCompatActivity rootActivity)
            {
                return null;
            }

            string tag = MvxFragmentExtensions.FragmentJavaName(type); 

            return rootActivity.SupportFragmentManager.FindFragmentByTag(tag);
        }

        /// <summary>
        /// Walks from the newest tracked activity back to the oldest, taking the first
        /// AppCompatActivity that is not dead. If none qualifies, the result is null.
        /// </summary>
        private FragmentManager? GetLastUsedActivitySupportedFragmentManager()
        {
            FragmentManager? fragmentManager = base.CurrentFragmentManager;

            if (fragmentManager != null)
            {
                return fragmentManager;
            }

            for (int i = _activitiesNavigationStack.Count - 1; i >= 0; i--)
            {
                if (_activitiesNavigationStack[i] is AndroidX.AppCompat.App.AppCompatActivity activity
                    && !activity.IsActivityDead()
                    && activity.SupportFragmentManager is not null)
                {
                    return activity.SupportFragmentManager;
                }
            }

            return fragmentManager;
        }

        /// <summary>
        /// Picks the oldest tracked activity whose view model type equals the attribute's host view
        /// model type, otherwise the current activity. With no host type set, it matches activities
        /// for which no view model type is found.
        /// </summary>
        private AndroidX.AppCompat.App.AppCompatActivity? GetTabLayoutActivity(MvxViewPagerFragmentPresentationAttribute attribute) =>
            _activitiesNavigationStack.FirstOrDefault(
                act => GetViewModelTypeFromViewType(act.GetType()) == attribute.ActivityHostViewModelType)

            as AndroidX.AppCompat.App.AppCompatActivity ?? CurrentActivity;

        /// <summary>
        /// Activities that are not MvvmCross views are only logged and reported as false, so
        /// CloseActivities keeps them in its list. An activity that is already dead still reports
        /// true.
        /// </summary>
        internal static Task<bool> FinishActivity(Android.App.Activity activity, bool shouldOverrideTransition)
        {
            if (!(activity is IMvxView))
            {
                RenrilioLogger.Warn<NestedHostFragmentsAndroidViewPresenter>(
                    "Ignoring close for viewModel - root frame has no current page");
                return Task.FromResult(false);
            }

            if (activity.IsActivityAlive())
            {
                activity.Finish();

                if (shouldOverrideTransition)
                {
                    activity.OverridePendingTransition(0, 0);
                }
            }

            return Task.FromResult(true);
        }
    }
}
