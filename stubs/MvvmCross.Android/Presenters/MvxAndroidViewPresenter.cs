// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.Presenters): the Android view presenter. It
// shows each view model request as its view's presentation attribute says - an activity (started by intent, the request
// kept for it), a fragment (in the container of the host activity or host fragment, replacing or added, on the back
// stack or not; the host activity is shown first when another one is on top), a dialog fragment, a view pager or tab
// layout page - closes views (finish, pop, dismiss, remove the page) and handles the pop / pop-to-root hints.
using System.Reflection;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Base;
using MvvmCross.Platforms.Android.Views.ViewPager;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxAndroidViewPresenter : MvxAttributeViewPresenter, IMvxAndroidViewPresenter
    {
        private IMvxAndroidActivityLifetimeListener? lifetimeListener;

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            AndroidViewAssemblies = androidViewAssemblies;
            if (Mvx.IoCProvider.TryResolve(out lifetimeListener) && lifetimeListener != null)
                lifetimeListener.ActivityChanged += ActivityLifetimeListenerOnActivityChanged;
            AddPresentationHintHandler<MvxPopToRootPresentationHint>(HandlePopToRootHint);
            AddPresentationHintHandler<MvxPopPresentationHint>(HandlePopHint);
        }

        protected IEnumerable<Assembly> AndroidViewAssemblies { get; }

        private readonly List<MvxViewModelRequest> pendingRequests = new();
        private Type? hostActivityStarting;

        /// <summary>A fragment request waiting for its host activity to come up (setting one queues it behind the others).</summary>
        protected MvxViewModelRequest? PendingRequest
        {
            get => pendingRequests.LastOrDefault();
            set
            {
                if (value == null)
                    pendingRequests.Clear();
                else if (!pendingRequests.Contains(value))
                    pendingRequests.Add(value);
            }
        }

        protected virtual AppCompatActivity? CurrentActivity
            => Mvx.IoCProvider.TryResolve<IMvxAndroidCurrentTopActivity>(out var top) ? top?.Activity as AppCompatActivity : null;

        protected virtual FragmentManager? CurrentFragmentManager => CurrentActivity?.SupportFragmentManager;

        /// <summary>The live activities, oldest first.</summary>
        protected IReadOnlyList<Activity> Activities
            => (lifetimeListener as MvxAndroidLifetimeMonitor)?.Activities ?? (CurrentActivity is { } current ? new Activity[] { current } : Array.Empty<Activity>());

        public override void RegisterAttributeTypes()
        {
            AddAttributeType<MvxActivityPresentationAttribute>(ShowActivity, CloseActivity);
            AddAttributeType<MvxFragmentPresentationAttribute>(ShowFragment, CloseFragment);
            AddAttributeType<MvxDialogFragmentPresentationAttribute>(ShowDialogFragment, CloseFragmentDialog);
            AddAttributeType<MvxViewPagerFragmentPresentationAttribute>(ShowViewPagerFragment, CloseViewPagerFragment);
            AddAttributeType<MvxTabLayoutPresentationAttribute>(ShowTabLayout, CloseViewPagerFragment);
        }

        /// <summary>Shows and closes the views of <typeparamref name="TAttribute"/> with these actions.</summary>
        private void AddAttributeType<TAttribute>(Func<Type, TAttribute, MvxViewModelRequest, Task<bool>> show, Func<IMvxViewModel, TAttribute, Task<bool>> close)
            where TAttribute : MvxBasePresentationAttribute
            => AttributeTypesToActionsDictionary.Add(typeof(TAttribute), new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => show(view, (TAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => close(viewModel, (TAttribute)attribute)
            });

        /// <summary>Views without an attribute: activities are activities; dialog fragments are dialogs; other fragments go
        /// into the current activity's content.</summary>
        public override MvxBasePresentationAttribute CreatePresentationAttribute(Type? viewModelType, Type viewType)
        {
            if (typeof(DialogFragment).IsAssignableFrom(viewType))
                return new MvxDialogFragmentPresentationAttribute { ViewType = viewType, ViewModelType = viewModelType };
            if (typeof(Fragment).IsAssignableFrom(viewType))
                return new MvxFragmentPresentationAttribute { ViewType = viewType, ViewModelType = viewModelType, ActivityHostViewModelType = GetCurrentActivityViewModelType() };
            return new MvxActivityPresentationAttribute { ViewType = viewType, ViewModelType = viewModelType };
        }

        #region Activities

        protected virtual Task<bool> ShowActivity(Type view, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
        {
            // The attribute is never read here, so its extras bundle and shared-element transition
            // options never reach the intent or the start call in this stub, unlike MvvmCross,
            // whose ShowActivity adds the attribute's extras and builds transition options from
            // it.
            var intent = CreateIntentForRequest(request);
            if (intent.Component == null)
                intent.SetClass(CurrentActivity ?? Application.Context, view);
            StartActivity(intent);
            return Task.FromResult(true);
        }

        /// <summary>The intent that starts the view of the request; the request travels with it.</summary>
        protected virtual Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var viewType = ViewsContainer?.GetViewType(request.ViewModelType)
                           ?? throw new MvxException("No view registered for {0}", request.ViewModelType?.Name);
            var intent = new Intent(CurrentActivity ?? Application.Context, viewType);
            intent.PutExtra(MvxViewModelRequestCache.ExtraKey, MvxViewModelRequestCache.Store(request));
            return intent;
        }

        protected virtual void StartActivity(Intent intent)
        {
            var activity = CurrentActivity;
            if (activity == null)
            {
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
                return;
            }
            activity.StartActivity(intent);
        }

        protected virtual Task<bool> CloseActivity(IMvxViewModel viewModel, MvxActivityPresentationAttribute attribute)
        {
            var activity = Activities.LastOrDefault(a => a is IMvxView view && ReferenceEquals(view.ViewModel, viewModel) && !a.IsFinishing);
            if (activity == null)
                return Task.FromResult(false);
            activity.Finish();
            return Task.FromResult(true);
        }

        protected virtual Type? GetCurrentActivityViewModelType()
        {
            var activity = CurrentActivity;
            if (activity == null)
                return null;
            if (activity is IMvxView { ViewModel: { } viewModel })
                return viewModel.GetType();
            return ViewModelTypeFinder?.FindTypeOrNull(activity.GetType());
        }

        /// <summary>Shows the activity that hosts the fragment of <see cref="PendingRequest"/> (once while it is starting).</summary>
        protected virtual void ShowHostActivity(MvxFragmentPresentationAttribute attribute)
        {
            var hostViewModelType = attribute.ActivityHostViewModelType
                                    ?? throw new MvxException("{0} has no host activity view model", attribute.ViewType?.Name);
            if (hostActivityStarting == hostViewModelType)
                return;
            hostActivityStarting = hostViewModelType;
            var viewType = ViewsContainer?.GetViewType(hostViewModelType)
                           ?? throw new MvxException("No view registered for {0}", hostViewModelType.Name);
            var request = new MvxViewModelRequest(hostViewModelType);
            var hostAttribute = GetPresentationAttribute(request) as MvxActivityPresentationAttribute ?? new MvxActivityPresentationAttribute { ViewType = viewType, ViewModelType = hostViewModelType };
            _ = ShowActivity(viewType, hostAttribute, request);
        }

        /// <summary>Shows the pending fragment requests once their host activity is up.</summary>
        protected virtual void ActivityLifetimeListenerOnActivityChanged(object? sender, MvxActivityEventArgs e)
        {
            if (e.ActivityState is not (MvxActivityState.OnCreate or MvxActivityState.OnResume))
                return;
            var activityViewModelType = e.Activity is IMvxView { ViewModel: { } viewModel }
                ? viewModel.GetType()
                : ViewModelTypeFinder?.FindTypeOrNull(e.Activity.GetType());
            if (IsHostedBy(hostActivityStarting, activityViewModelType))
                hostActivityStarting = null;
            if (e.ActivityState != MvxActivityState.OnResume)
                return;
            foreach (var pending in pendingRequests.ToList())
            {
                if (GetPresentationAttribute(pending) is not MvxFragmentPresentationAttribute attribute
                    || (attribute.ActivityHostViewModelType != null && !IsHostedBy(attribute.ActivityHostViewModelType, activityViewModelType)))
                    continue;
                pendingRequests.Remove(pending);
                _ = ShowPending(pending);
            }
        }

        private async Task ShowPending(MvxViewModelRequest request)
        {
            try
            {
                await Show(request).ConfigureAwait(true);
            }
            catch (Exception exception)
            {
                MvvmCross.Base.MvxTrace.Error("Showing {0} in its host failed: {1}", request.ViewModelType?.Name, exception);
            }
        }

        #endregion

        #region Fragments

        protected virtual Task<bool> ShowFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (attribute.FragmentHostViewType != null)
            {
                ShowNestedFragment(view, attribute, request);
                return Task.FromResult(true);
            }

            if (NeedsHostActivity(attribute))
            {
                PendingRequest = request;
                ShowHostActivity(attribute);
                return Task.FromResult(true);
            }

            var fragmentManager = CurrentFragmentManager ?? throw new MvxException("No activity to show {0} in", view.Name);
            PerformShowFragmentTransaction(fragmentManager, attribute, request);
            return Task.FromResult(true);
        }

        protected virtual void ShowNestedFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var host = GetFragmentByViewType(attribute.FragmentHostViewType)
                       ?? throw new MvxException("Host fragment {0} of {1} not found", attribute.FragmentHostViewType?.Name, view.Name);
            PerformShowFragmentTransaction(host.ChildFragmentManager, attribute, request);
        }

        protected bool NeedsHostActivity(MvxFragmentPresentationAttribute attribute)
            => attribute.ActivityHostViewModelType != null && !IsHostedBy(attribute.ActivityHostViewModelType, GetCurrentActivityViewModelType());

        private static bool IsHostedBy(Type? hostViewModelType, Type? activityViewModelType)
            => hostViewModelType != null && activityViewModelType != null && hostViewModelType.IsAssignableFrom(activityViewModelType);

        protected virtual void PerformShowFragmentTransaction(FragmentManager fragmentManager, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var viewType = attribute.ViewType ?? ViewsContainer!.GetViewType(request.ViewModelType);
            var fragment = CreateFragment(viewType, request);
            var tag = attribute.Tag ?? MvxFragmentExtensions.FragmentJavaName(viewType);

            // The attribute's custom enter and exit animations, transition style and shared
            // elements are not applied to this transaction in this stub, unlike MvvmCross, which
            // sets them on the transaction before it adds or replaces the fragment.
            var transaction = fragmentManager.BeginTransaction();
            if (attribute.AddFragment)
                transaction.Add(attribute.FragmentContentId, fragment, tag);
            else
                transaction.Replace(attribute.FragmentContentId, fragment, tag);
            if (attribute.AddToBackStack)
                transaction.AddToBackStack(tag);
            transaction.Commit();
            fragmentManager.ExecutePendingTransactions();
        }

        /// <summary>A new fragment of the view type, with the request (and its view model) handed to it.</summary>
        protected virtual Fragment CreateFragment(Type viewType, MvxViewModelRequest request)
        {
            var fragment = Activator.CreateInstance(viewType, true) as Fragment
                           ?? throw new MvxException("{0} is not a fragment", viewType.Name);
            fragment.SetViewModelRequest(request);
            return fragment;
        }

        /// <summary>The shown fragment of the view type (by its tag, else by type), searched through the current activity's
        /// fragments and their children.</summary>
        protected virtual Fragment? GetFragmentByViewType(Type? type)
        {
            if (type == null || CurrentFragmentManager is not { } fragmentManager)
                return null;
            return FindFragment(fragmentManager, fragment => fragment.GetType() == type, MvxFragmentExtensions.FragmentJavaName(type))?.Fragment;
        }

        protected (Fragment Fragment, FragmentManager Manager)? FindFragment(FragmentManager fragmentManager, Func<Fragment, bool> match, string? tag = null)
        {
            if (tag != null && fragmentManager.FindFragmentByTag(tag) is { } tagged && match(tagged))
                return (tagged, fragmentManager);
            foreach (var fragment in fragmentManager.Fragments.ToList())
            {
                if (fragment == null)
                    continue;
                if (match(fragment))
                    return (fragment, fragmentManager);
                if (fragment.IsAdded && FindFragment(fragment.ChildFragmentManager, match, tag) is { } nested)
                    return nested;
            }
            return null;
        }

        protected (Fragment Fragment, FragmentManager Manager)? FindFragmentOf(IMvxViewModel viewModel)
        {
            foreach (var activity in Activities.Reverse())
            {
                if (activity is FragmentActivity fragmentActivity
                    && FindFragment(fragmentActivity.SupportFragmentManager, fragment => fragment is IMvxView view && ReferenceEquals(view.ViewModel, viewModel)) is { } found)
                    return found;
            }
            return null;
        }

        protected virtual Task<bool> CloseFragment(IMvxViewModel viewModel, MvxFragmentPresentationAttribute attribute)
        {
            if (FindFragmentOf(viewModel) is not { } found)
                return Task.FromResult(false);
            var (fragment, fragmentManager) = found;
            if (fragment is DialogFragment dialog)
            {
                dialog.Dismiss();
                return Task.FromResult(true);
            }

            var tag = fragment.Tag;
            for (var i = fragmentManager.BackStackEntryCount - 1; i >= 0 && tag != null; i--)
            {
                if (fragmentManager.GetBackStackEntryAt(i).Name == tag)
                    return Task.FromResult(fragmentManager.PopBackStackImmediate(tag, FragmentManager.PopBackStackInclusive));
            }

            fragmentManager.BeginTransaction().Remove(fragment).Commit();
            fragmentManager.ExecutePendingTransactions();
            return Task.FromResult(true);
        }

        #endregion

        #region Dialogs

        protected virtual Task<bool> ShowDialogFragment(Type view, MvxDialogFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (attribute.FragmentHostViewType == null && NeedsHostActivity(attribute))
            {
                PendingRequest = request;
                ShowHostActivity(attribute);
                return Task.FromResult(true);
            }

            var fragmentManager = attribute.FragmentHostViewType != null
                ? GetFragmentByViewType(attribute.FragmentHostViewType)?.ChildFragmentManager ?? CurrentFragmentManager
                : CurrentFragmentManager;
            if (fragmentManager == null)
                throw new MvxException("No activity to show {0} in", view.Name);

            var dialog = CreateFragment(view, request) as DialogFragment
                         ?? throw new MvxException("{0} is not a dialog fragment", view.Name);
            dialog.Cancelable = attribute.Cancelable;
            dialog.Show(fragmentManager, attribute.Tag ?? MvxFragmentExtensions.FragmentJavaName(view));
            return Task.FromResult(true);
        }

        protected virtual Task<bool> CloseFragmentDialog(IMvxViewModel viewModel, MvxDialogFragmentPresentationAttribute attribute)
        {
            if (FindFragmentOf(viewModel)?.Fragment is not DialogFragment dialog)
                return Task.FromResult(false);
            dialog.Dismiss();
            return Task.FromResult(true);
        }

        #endregion

        #region View pager and tabs

        protected virtual Task<bool> ShowViewPagerFragment(Type view, MvxViewPagerFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            FragmentManager? fragmentManager;
            if (attribute.FragmentHostViewType != null)
            {
                var host = GetFragmentByViewType(attribute.FragmentHostViewType)
                           ?? throw new MvxException("Host fragment {0} of {1} not found", attribute.FragmentHostViewType.Name, view.Name);
                fragmentManager = host.ChildFragmentManager;
            }
            else
            {
                if (NeedsHostActivity(attribute))
                {
                    PendingRequest = request;
                    ShowHostActivity(attribute);
                    return Task.FromResult(false);
                }
                fragmentManager = CurrentFragmentManager;
            }

            var viewPager = FindViewPagerInFragmentPresentation(attribute)
                            ?? throw new MvxException("ViewPager {0} of {1} not found", attribute.ViewPagerResourceId, view.Name);
            var tag = attribute.Tag ?? MvxFragmentExtensions.FragmentJavaName(view);
            var info = new MvxViewPagerFragmentInfo(attribute.Title ?? string.Empty, tag, view, request);
            if (viewPager.Adapter is MvxCachingFragmentStatePagerAdapter adapter)
            {
                adapter.FragmentsInfo.Add(info);
                adapter.NotifyDataSetChanged();
            }
            else
            {
                viewPager.Adapter = new MvxCachingFragmentStatePagerAdapter(CurrentActivity, fragmentManager!, new List<MvxViewPagerFragmentInfo> { info });
            }
            return Task.FromResult(true);
        }

        protected virtual ViewPager? FindViewPagerInFragmentPresentation(MvxViewPagerFragmentPresentationAttribute attribute)
        {
            if (attribute.FragmentHostViewType != null)
                return GetFragmentByViewType(attribute.FragmentHostViewType)?.View?.FindViewById<ViewPager>(attribute.ViewPagerResourceId);
            return CurrentActivity?.FindViewById<ViewPager>(attribute.ViewPagerResourceId);
        }

        protected virtual async Task<bool> ShowTabLayout(Type view, MvxTabLayoutPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (!await ShowViewPagerFragment(view, attribute, request).ConfigureAwait(true))
                return false;
            var viewPager = FindViewPagerInFragmentPresentation(attribute);
            var tabLayout = attribute.FragmentHostViewType != null
                ? GetFragmentByViewType(attribute.FragmentHostViewType)?.View?.FindViewById<TabLayout>(attribute.TabLayoutResourceId)
                : CurrentActivity?.FindViewById<TabLayout>(attribute.TabLayoutResourceId);
            if (viewPager == null || tabLayout == null)
                throw new MvxException("ViewPager or TabLayout of {0} not found", view.Name);
            tabLayout.SetupWithViewPager(viewPager);
            return true;
        }

        protected virtual Task<bool> CloseViewPagerFragment(IMvxViewModel viewModel, MvxViewPagerFragmentPresentationAttribute attribute)
        {
            var viewPager = FindViewPagerInFragmentPresentation(attribute);
            if (viewPager?.Adapter is not MvxCachingFragmentStatePagerAdapter adapter)
                return Task.FromResult(false);
            var index = adapter.FragmentsInfo.FindIndex(info =>
                info.Request is MvxViewModelInstanceRequest { ViewModelInstance: { } instance } ? ReferenceEquals(instance, viewModel)
                : info.CachedFragment is IMvxView view && ReferenceEquals(view.ViewModel, viewModel));
            if (index < 0)
                return Task.FromResult(false);
            adapter.FragmentsInfo.RemoveAt(index);
            adapter.NotifyDataSetChanged();
            return Task.FromResult(true);
        }

        #endregion

        #region Hints

        /// <summary>Back to the first activity, with its fragment back stack emptied.</summary>
        protected virtual Task<bool> HandlePopToRootHint(MvxPopToRootPresentationHint hint)
        {
            var activities = Activities.Where(a => !a.IsFinishing).ToList();
            if (activities.Count == 0)
                return Task.FromResult(false);
            foreach (var activity in activities.Skip(1).Reverse())
                activity.Finish();
            if (activities[0] is FragmentActivity root)
            {
                var fragmentManager = root.SupportFragmentManager;
                if (fragmentManager.BackStackEntryCount > 0)
                    fragmentManager.PopBackStackImmediate(fragmentManager.GetBackStackEntryAt(0).Name, FragmentManager.PopBackStackInclusive);
            }
            return Task.FromResult(true);
        }

        /// <summary>Closes the views above the one showing <see cref="MvxPopPresentationHint.ViewModelToPopTo"/>.</summary>
        protected virtual Task<bool> HandlePopHint(MvxPopPresentationHint hint)
        {
            var activities = Activities.Where(a => !a.IsFinishing).ToList();
            var index = activities.FindLastIndex(a => a is IMvxView { ViewModel: { } viewModel } && hint.ViewModelToPopTo.IsInstanceOfType(viewModel));
            if (index < 0)
                return Task.FromResult(false);
            for (var i = activities.Count - 1; i > index; i--)
                activities[i].Finish();
            return Task.FromResult(true);
        }

        #endregion
    }
}
