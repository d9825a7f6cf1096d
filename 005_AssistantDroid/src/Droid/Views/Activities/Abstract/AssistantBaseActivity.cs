/*
 * Base activity for page view models: it pins the font scale, shows or hides a poor-connection
 * banner, and lets callers await a runtime permission result. If the app reports it is not alive
 * when an activity is created, the app is reinitialised and the task's activities are closed.
 * WaitForPermissionsResultAsync stores a TaskCompletionSource in a field that
 * OnRequestPermissionsResult completes, so a wait only sees results that arrive after that field
 * is set. OnCreate is sealed, so subclasses put their creation logic in ExtendedOnCreate.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using RENRILIO.IoC.Abstract;
using Android.Content.Res;
using Assistant.Droid.EventArgs;
using Assistant.Droid.Extensions;
using AndroidX.Fragment.App;
using Android.Graphics.Drawables;
using RENRILIO.UI.Platforms.Droid.Views.Activities;
using RENRILIO.ViewModel;
using MvvmCross.Platforms.Android;
using Assistant.Resources;
using Android.App;
using Google.Android.Material.AppBar;
using AndroidX.AppCompat.Widget;

namespace Assistant.Droid.Views.Activities.Abstract
{
    public abstract class AssistantBaseActivity<TViewModel> : BaseActivity<TViewModel>, INotifyPropertyChanged, IActivityWithPermissionsResult where TViewModel : PageViewModel
    {
        #region PropertyChanged members
        /// <summary>
        /// Declared with new, this event hides the base class event, so OnPropertyChanged raises
        /// only this one.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        #endregion

        private View poorInternetConnectionView;
        /// <summary>
        /// Holds the pending permission wait; each WaitForPermissionsResultAsync call replaces it,
        /// and OnRequestPermissionsResult completes it.
        /// </summary>
        private TaskCompletionSource<ActivityPermissionsResultEventArgs> _activityPermissionsResultCancellationTokenSource;

        protected AssistantBaseActivity(int layoutId) : base(layoutId)
        {
        }

        protected override int? LoadingViewLayoutId => Resource.Id.loadingLayout;

        protected sealed override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // When the app is not alive, it is reinitialised and FinishAffinity closes this
            // activity and those below it in the task with the same affinity; the early return
            // keeps ExtendedOnCreate from running.
            if (!Application.IsAppAlive)
            {
                Application.ReInitApp();
                FinishAffinity();

                return;
            }

            ExtendedOnCreate(bundle);
        }

        /// <summary>
        /// Hook for subclass setup, reached only when OnCreate did not take the reinitialise path.
        /// </summary>
        protected virtual void ExtendedOnCreate(Bundle bundle)
        {
        }

        #region Methods

        public Task<ActivityPermissionsResultEventArgs> WaitForPermissionsResultAsync(Action actionWithPermissionsResult)
        {
            // The source is created before the action runs, so a result that arrives during or
            // after the action finds it.
            _activityPermissionsResultCancellationTokenSource = new TaskCompletionSource<ActivityPermissionsResultEventArgs>();
            actionWithPermissionsResult.Invoke();

            return _activityPermissionsResultCancellationTokenSource.Task;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Results that arrive when no wait was ever started are ignored.
            if (_activityPermissionsResultCancellationTokenSource == null)
            {
                return;
            }

            var eventArgs = new ActivityPermissionsResultEventArgs(requestCode, permissions, grantResults);
            _activityPermissionsResultCancellationTokenSource.SetResult(eventArgs);
        }

        #endregion

        #region INotifyPropertyChanged

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        protected override void OnPoorInternetConnectionChanged(bool isPoorInternetConnection)
        {
            base.OnPoorInternetConnectionChanged(isPoorInternetConnection);

            // The view is looked up once and cached; in layouts without it the field stays null
            // and the banner update is skipped.
            poorInternetConnectionView ??= FindViewById(Resource.Id.poorInternetConnectionView);

            if (poorInternetConnectionView == null)
            {
                return;
            }

            // Invisible rather than Gone keeps the banner's space in the layout while it is
            // hidden.
            poorInternetConnectionView.Visibility = isPoorInternetConnection ? ViewStates.Visible : ViewStates.Invisible;
            poorInternetConnectionView.FindViewById<TextView>(Resource.Id.infoTextView).SetTextSafe(Strings.PoorInternetConnectionText);
        }

        protected override void AttachBaseContext(Context baseContext)
        {
            // FontScale 1 makes text ignore the system font size setting while the copy keeps
            // every other configuration value; the original context is used if no configuration
            // context comes back.
            var configuration = new Configuration(baseContext.Resources?.Configuration) { FontScale = 1 };
            var currentContext = baseContext.CreateConfigurationContext(configuration);

            base.AttachBaseContext(currentContext ?? baseContext);
        }
    }
}
