// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android, MvvmCross.Platforms.Android.Views): the current
// top activity, the activity lifetime listener fed by the application's activity lifecycle callbacks, and the
// IMvxAndroidApplication marker of the app's Application class.
using Android.App;
using Android.OS;
using MvvmCross.Platforms.Android.Views;

namespace MvvmCross.Platforms.Android
{
    /// <summary>The activity on top (the last one resumed or created that is not finishing or destroyed).</summary>
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity? Activity { get; }
    }

    /// <summary>Follows every activity of the application (through its activity lifecycle callbacks): keeps the live
    /// activities in creation order, the top one, and raises <see cref="ActivityChanged"/> for the MvvmCross activities.</summary>
    public class MvxAndroidLifetimeMonitor : Java.Lang.Object, Application.IActivityLifecycleCallbacks,
        IMvxAndroidCurrentTopActivity, IMvxAndroidActivityLifetimeListener
    {
        private readonly List<Activity> activities = new();
        private Activity? top;

        public event EventHandler<MvxActivityEventArgs>? ActivityChanged;

        public Activity? Activity
        {
            get
            {
                lock (activities)
                {
                    if (top != null && !top.IsFinishing && !top.IsDestroyed)
                        return top;
                    return activities.LastOrDefault(a => !a.IsFinishing && !a.IsDestroyed);
                }
            }
        }

        /// <summary>The live activities, oldest first.</summary>
        public IReadOnlyList<Activity> Activities
        {
            get
            {
                lock (activities)
                    return activities.Where(a => !a.IsDestroyed).ToList();
            }
        }

        public void OnActivityCreated(Activity activity, Bundle? savedInstanceState)
        {
            lock (activities)
            {
                activities.Remove(activity);
                activities.Add(activity);
                top = activity;
            }
            Raise(activity, MvxActivityState.OnCreate, savedInstanceState);
        }

        public void OnActivityStarted(Activity activity) => Raise(activity, MvxActivityState.OnStart);

        public void OnActivityResumed(Activity activity)
        {
            lock (activities)
                top = activity;
            Raise(activity, MvxActivityState.OnResume);
        }

        public void OnActivityPaused(Activity activity) => Raise(activity, MvxActivityState.OnPause);

        public void OnActivityStopped(Activity activity) => Raise(activity, MvxActivityState.OnStop);

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) => Raise(activity, MvxActivityState.OnSaveInstanceState, outState);

        public void OnActivityDestroyed(Activity activity)
        {
            lock (activities)
            {
                activities.Remove(activity);
                if (ReferenceEquals(top, activity))
                    top = null;
            }
            Raise(activity, MvxActivityState.OnDestroy);
        }

        private void Raise(Activity activity, MvxActivityState state, Bundle? extras = null)
        {
            // Only MvvmCross activities are reported: listeners (presenters) treat the sender as an MvxActivity.
            if (activity is MvxActivity)
                ActivityChanged?.Invoke(this, new MvxActivityEventArgs(activity, state, extras));
        }
    }
}

namespace MvvmCross.Platforms.Android
{
    /// <summary>Whether an activity can still show views: it exists and is neither finishing nor destroyed.</summary>
    public static class MvxActivityExtensions
    {
        public static bool IsActivityDead(this Activity activity) => activity == null || activity.IsFinishing || activity.IsDestroyed;

        public static bool IsActivityAlive(this Activity activity) => !activity.IsActivityDead();
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>Marks the app's Application class as the host of an MvvmCross setup.</summary>
    public interface IMvxAndroidApplication
    {
    }

    public enum MvxActivityState
    {
        OnCreate,
        OnStart,
        OnRestart,
        OnResume,
        OnPause,
        OnStop,
        OnDestroy,
        OnSaveInstanceState,
        OnNewIntent
    }

    public class MvxActivityEventArgs : EventArgs
    {
        public MvxActivityEventArgs(Activity activity, MvxActivityState state, Bundle? extras = null)
        {
            Activity = activity;
            ActivityState = state;
            Extras = extras;
        }

        public Activity Activity { get; }

        public MvxActivityState ActivityState { get; }

        public Bundle? Extras { get; }
    }

    /// <summary>Tells about the lifecycle changes of the MvvmCross activities.</summary>
    public interface IMvxAndroidActivityLifetimeListener
    {
        event EventHandler<MvxActivityEventArgs>? ActivityChanged;
    }
}
