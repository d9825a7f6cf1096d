/*
 * Base MvvmCross activity that inflates a given layout, binds an optional loading view and the
 * connection state to the page view model, and lets callers await the next activity result.
 * OnCreate fixes the order: MAUI platform setup, then the content view, then InitView to find
 * views, then the bindings that use them. Connection flags arrive from the view model through
 * bindings. They reach subclasses through the two change hooks only when a value actually changes.
 * Waiting for a result stores one TaskCompletionSource, which OnActivityResult completes and
 * clears.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RENRILIO.ViewModel;
using RENRILIO.UI.Platforms.Droid.EventArgs;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;

namespace RENRILIO.UI.Platforms.Droid.Views.Activities
{
    public abstract class BaseActivity<TViewModel> : MvxActivity<TViewModel>, IActivityWithResult
        where TViewModel : PageViewModel
    {
        private readonly int layoutId;
        private View? loadingView;
        /// <summary>
        /// Starts as true, so a binding that also delivers true does not fire the change hook.
        /// </summary>
        private bool isInternetConnected = true;
        private bool isPoorInternetConnection;
        /// <summary>
        /// Holds the pending result wait; it is null when nothing is waiting.
        /// </summary>
        private TaskCompletionSource<ActivityResultEventArgs>? activityResultCancellationTokenSource;

        protected BaseActivity(int layoutId)
        {
            this.layoutId = layoutId;
        }

        protected virtual int? LoadingViewLayoutId => null;

        public bool IsInternetConnected
        {
            get => isInternetConnected;
            set
            {
                if (IsInternetConnected != value)
                {
                    isInternetConnected = value;
                    OnInternetConnectionChanged(isInternetConnected);
                }
            }
        }

        public bool IsPoorInternetConnection
        {
            get => isPoorInternetConnection;
            set
            {
                if (isPoorInternetConnection != value)
                {
                    isPoorInternetConnection = value;
                    OnPoorInternetConnectionChanged(isPoorInternetConnection);
                }
            }
        }

        public Task<ActivityResultEventArgs> WaitForResultAsync(Action actionWithResult)
        {
            // Calling again before a result arrives replaces the source, so this class never
            // completes the earlier task.
            activityResultCancellationTokenSource = new TaskCompletionSource<ActivityResultEventArgs>();
            // The source is created before the action runs, so a result that the action produces
            // finds a waiter.
            actionWithResult.Invoke();

            return activityResultCancellationTokenSource.Task;
        }

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);
            Microsoft.Maui.ApplicationModel.Platform.Init(this, bundle);
            SetContentView(layoutId);
            // InitView must come after SetContentView, because FindViewById searches the inflated
            // layout, and before the bindings, which need loadingView.
            InitView();
            CreateBindings();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            Microsoft.Maui.ApplicationModel.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Restores the MAUI current activity if it has been lost, without a saved state
            // bundle.
            if (Microsoft.Maui.ApplicationModel.Platform.CurrentActivity is null)
            {
                Microsoft.Maui.ApplicationModel.Platform.Init(this, null);
            }
        }

        protected virtual void CreateBindings(MvxFluentBindingDescriptionSet<IMvxAndroidView<TViewModel>, TViewModel> bindingSet)
        {
            // Without LoadingViewLayoutId, IsLoading stays unbound.
            if (loadingView is not null)
            {
                _ = bindingSet
                    .Bind(loadingView)
                    .For(v => v.BindVisible())
                    .To(vm => vm.IsLoading);
            }

            _ = bindingSet
                .Bind(this)
                .For(v => v.IsInternetConnected)
                .To(vm => vm.IsInternetConnected);

            _ = bindingSet
                .Bind(this)
                .For(v => v.IsPoorInternetConnection)
                .To(vm => vm.IsPoorInternetConnection);
        }

        protected virtual void InitView()
        {
            if (LoadingViewLayoutId is not null)
            {
                loadingView = FindViewById(LoadingViewLayoutId.Value);
            }
        }

        protected virtual void OnInternetConnectionChanged(bool isConnected)
        {
        }

        protected virtual void OnPoorInternetConnectionChanged(bool isPoorInternetConnection)
        {
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent? data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Results that arrive with no pending wait are ignored; the request code is not
            // checked, so any result completes the wait.
            if (activityResultCancellationTokenSource is null)
            {
                return;
            }

            var activityResultArgs = new ActivityResultEventArgs(requestCode, resultCode, data);
            var completionSource = activityResultCancellationTokenSource;
            // The field is cleared before SetResult, so a continuation that runs synchronously and
            // starts a new wait is not wiped out.
            activityResultCancellationTokenSource = null;
            completionSource.SetResult(activityResultArgs);
        }

        private void CreateBindings()
        {
            // Disposing the set at the end of its scope applies the bindings declared by the
            // overridable CreateBindings.
            using var bindingSet = CreateBindingSet();
            CreateBindings(bindingSet);
        }
    }
}
