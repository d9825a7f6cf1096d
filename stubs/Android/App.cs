// Stand-in for the Android platform (Mono.Android): Android.App - Application, Activity (with its lifecycle run by the
// activity stack below), Dialog, AlertDialog, notifications, and the attributes the manifest is built from.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public string Name { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Application : ContextWrapper
    {
        static Application _instance;

        public Application() : base(null) { Register(); }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Register(); }

        void Register() { _instance ??= this; }

        /// <summary>The application context.</summary>
        public static Context Context => _instance;

        public virtual void OnCreate() { }
        public virtual void OnLowMemory() { }
        public virtual void OnTrimMemory(TrimMemory level) { }

        public override Context ApplicationContext => this;

        // ---- set by the host before the app starts ----

        /// <summary>The app's res/ folder (default: environment variable ASSISTANT_RES_DIR, else res/ next to the program).</summary>
        public static string ResourceDirectory { get; set; } =
            Environment.GetEnvironmentVariable("ASSISTANT_RES_DIR") is { Length: > 0 } r ? r : System.IO.Path.Combine(AppContext.BaseDirectory, "res");

        /// <summary>The resource id class (nested Id, Layout, String ... classes of int constants). Found by name when not set.</summary>
        public static Type ResourceIdMap { get; set; }

        /// <summary>The app's private data folder (default: ASSISTANT_DATA_DIR or ./data).</summary>
        public static string DataDirectory { get; set; } =
            Environment.GetEnvironmentVariable("ASSISTANT_DATA_DIR") is { Length: > 0 } d ? d : System.IO.Path.GetFullPath("data");

        public static string PackageNameValue { get; set; } = "com.assistant.droid";
        public static string VersionName { get; set; } = "1.0.0";
        public static int VersionCode { get; set; } = 1;

        // ---- activity lifecycle callbacks ----

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }

        internal static readonly List<IActivityLifecycleCallbacks> Callbacks = new();

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { lock (Callbacks) Callbacks.Add(callback); }

        internal static void Notify(Action<IActivityLifecycleCallbacks> action)
        {
            IActivityLifecycleCallbacks[] all;
            lock (Callbacks) all = Callbacks.ToArray();
            foreach (var c in all) action(c);
        }
    }

    public enum TrimMemory { Complete = 80, Moderate = 60, Background = 40, UiHidden = 20, RunningCritical = 15, RunningLow = 10, RunningModerate = 5 }

    public class Activity : ContextThemeWrapper
    {
        Window _window;
        Intent _intent;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal Activity Caller;
        internal int RequestCodeFromCaller = -1;
        internal ActivityState State;

        public Activity() : base(null, 0) { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Intent Intent { get => _intent; set => _intent = value; }
        public virtual Window Window => _window ??= new Window(this);
        public virtual string Title { get; set; }
        public Java.Lang.ICharSequence TitleFormatted { get => Title == null ? null : new Java.Lang.String(Title); set => Title = value?.ToString(); }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => State == ActivityState.Destroyed;
        public bool IsTaskRoot => ActivityThread.IsRoot(this);
        public View CurrentFocus => Window.DecorView.FindFocus();
        public virtual LayoutInflater LayoutInflater => Views.LayoutInflater.From(this);
        public virtual IMenuInflater MenuInflater => new MenuInflater(this);
        public IWindowManager WindowManager => Views.WindowManager.Instance;
        public Activity Parent => null;
        public ComponentName ComponentName => new(GetType());

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; Window.SetContentView(view); }
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);
        public T RequireViewById<T>(int id) where T : View => FindViewById<T>(id) ?? throw new Java.Lang.IllegalArgumentException("ID does not reference a View inside this Activity");

        protected virtual void OnCreate(Bundle savedInstanceState) { State = ActivityState.Created; Application.Notify(c => c.OnActivityCreated(this, savedInstanceState)); }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { Application.Notify(c => c.OnActivityStarted(this)); }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { Application.Notify(c => c.OnActivityResumed(this)); }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { Application.Notify(c => c.OnActivityPaused(this)); }
        protected virtual void OnStop() { Application.Notify(c => c.OnActivityStopped(this)); }
        protected virtual void OnDestroy() { Application.Notify(c => c.OnActivityDestroyed(this)); }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { Application.Notify(c => c.OnActivitySaveInstanceState(this, outState)); }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        protected virtual void OnUserLeaveHint() { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnConfigurationChanged(Content.Res.Configuration newConfig) { }
        public virtual void OnLowMemory() { }
        public virtual void OnTrimMemory(TrimMemory level) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual bool DispatchTouchEvent(MotionEvent ev) => Window.DecorView.DispatchTouchEvent(ev);
        /// <summary>
        /// Returns false without dispatching anything, whereas Android's Activity passes the key to
        /// the window's views and then to OnKeyDown or OnKeyUp, so those overrides are never
        /// reached through this path.
        /// </summary>
        public virtual bool DispatchKeyEvent(KeyEvent e) => false;
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public virtual void Finish() => ActivityThread.Finish(this);
        public void FinishAffinity() => ActivityThread.FinishAll();
        /// <summary>
        /// nonRoot is ignored and true is always returned, whereas in Android a call with nonRoot
        /// false moves the task only when this activity is the task root and otherwise returns
        /// false.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot) { ActivityThread.MoveToBack(); return true; }
        public void SetResult([GeneratedEnum] Result resultCode) { ResultCode = resultCode; }
        public void SetResult([GeneratedEnum] Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityThread.StartActivity(this, intent, null, requestCode);
        public virtual void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        public override void StartActivity(Intent intent) => ActivityThread.StartActivity(this, intent, null, -1);
        public void RunOnUiThread(Action action) { if (Looper.MainLooper.IsCurrentThread) Looper.RunSafely(action); else Looper.MainLooper.Post(action); }
        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);
        /// <summary>
        /// Does nothing here, whereas Android plays the given enter and exit animations for the
        /// transition.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        /// <summary>
        /// Always false, whereas Android returns true once the user has denied the permission
        /// without choosing not to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        /// <summary>The phone answers a permission request right away (granted unless ASSISTANT_DENY_PERMISSIONS names it).</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // No prompt is shown, unlike Android, which waits for the user's answer. Each result
            // is worked out at once, and OnRequestPermissionsResult is reached through a post to
            // the main looper rather than from inside this call.
            var results = permissions.Select(PackageManager.Request).ToArray();
            Looper.MainLooper.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }

        internal void PerformCreate(Bundle state) { OnCreate(state); OnPostCreate(state); }
        internal void PerformStart() { OnStart(); State = ActivityState.Started; }
        internal void PerformRestart() { OnRestart(); }
        internal void PerformResume() { OnResume(); OnPostResume(); State = ActivityState.Resumed; }
        internal void PerformPause() { OnPause(); State = ActivityState.Paused; }
        internal void PerformStop() { OnSaveInstanceState(new Bundle()); OnStop(); State = ActivityState.Stopped; }
        internal void PerformDestroy() { OnDestroy(); State = ActivityState.Destroyed; }
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }

    internal enum ActivityState { Initialized, Created, Started, Resumed, Paused, Stopped, Destroyed }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Type type) { Type = type; }
        public Type Type { get; }
        public string PackageName => Application.PackageNameValue;
    }

    /// <summary>
    /// The task's activity stack: starts the activity class an Intent names, runs its lifecycle on the UI loop,
    /// honours NoHistory, ClearTop/ClearTask/NewTask, SingleTop, and delivers results to the caller.
    /// </summary>
    internal static class ActivityThread
    {
        static readonly List<Activity> Stack = new();
        static bool _inBackground;

        public static IReadOnlyList<Activity> Activities { get { lock (Stack) return Stack.ToList(); } }
        public static Activity Top { get { lock (Stack) return Stack.LastOrDefault(a => !a.IsFinishing); } }
        public static bool IsRoot(Activity a) { lock (Stack) return Stack.FirstOrDefault(x => !x.IsFinishing) == a; }

        /// <summary>The app is behind the home screen (its activities stopped).</summary>
        public static bool InBackground => _inBackground;

        public static void StartActivity(Context from, Intent intent, Bundle options, int requestCode)
        {
            if (intent.Component == null)
            {
                // an implicit intent: the phone's browser, dialer, settings ... (nothing of the app)
                Device.Phone.OpenExternal(intent);
                return;
            }
            var caller = from as Activity;
            Looper.MainLooper.Post(() => Launch(intent, caller, requestCode));
        }

        static void Launch(Intent intent, Activity caller, int requestCode)
        {
            var type = intent.Component;
            var attr = (ActivityAttribute)Attribute.GetCustomAttribute(type, typeof(ActivityAttribute));
            var previous = Top;
            var flags = intent.Flags;

            if (flags.HasFlag(ActivityFlags.ClearTask) && flags.HasFlag(ActivityFlags.NewTask))
            {
                foreach (var a in Activities.AsEnumerable().Reverse()) if (!a.IsFinishing) Destroy(a, previous == a);
                previous = null;
            }
            else if (flags.HasFlag(ActivityFlags.ClearTop) || flags.HasFlag(ActivityFlags.ReorderToFront))
            {
                var existing = Activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
                if (existing != null)
                {
                    if (flags.HasFlag(ActivityFlags.ReorderToFront) && !flags.HasFlag(ActivityFlags.ClearTop))
                    {
                        previous?.PerformPause();
                        lock (Stack) { Stack.Remove(existing); Stack.Add(existing); }
                        Resume(existing, intent, previous);
                        return;
                    }
                    foreach (var a in Activities.AsEnumerable().Reverse())
                    {
                        if (a == existing) break;
                        if (!a.IsFinishing) Destroy(a, a == previous);
                    }
                    if (flags.HasFlag(ActivityFlags.SingleTop) || attr?.LaunchMode == LaunchMode.SingleTop)
                    {
                        Resume(existing, intent, null);
                        return;
                    }
                    Destroy(existing, false);
                    previous = null;
                }
            }

            // An existing singleTask instance is reused here only when it is already on top;
            // otherwise a new instance is created. Android instead finds the instance anywhere in
            // its task, clears the activities above it and delivers the intent to it.
            if (previous != null && previous.GetType() == type && (flags.HasFlag(ActivityFlags.SingleTop) || attr?.LaunchMode is LaunchMode.SingleTop or LaunchMode.SingleTask))
            {
                previous.PerformPause();
                Resume(previous, intent, null);
                return;
            }

            if (previous != null && previous.State == ActivityState.Resumed) previous.PerformPause();

            var activity = (Activity)Activator.CreateInstance(type, true)!;
            activity.AttachBase(Application.Context);
            activity.Intent = intent;
            activity.Title = attr?.Label;
            activity.Caller = requestCode >= 0 ? caller : null;
            activity.RequestCodeFromCaller = requestCode;
            lock (Stack) Stack.Add(activity);

            activity.PerformCreate(null);
            if (activity.IsFinishing) { Cleanup(activity); ResumeTop(); return; }
            activity.PerformStart();
            _inBackground = false;
            AndroidX.Lifecycle.ProcessLifecycleOwner.Dispatch(true);
            activity.PerformResume();

            if (previous != null && !previous.IsFinishing)
            {
                var prevAttr = (ActivityAttribute)Attribute.GetCustomAttribute(previous.GetType(), typeof(ActivityAttribute));
                if (prevAttr?.NoHistory == true || (previous.Intent?.Flags.HasFlag(ActivityFlags.NoHistory) ?? false)) Destroy(previous, true);
                else if (previous.State != ActivityState.Stopped) previous.PerformStop();
            }
        }

        static void Resume(Activity activity, Intent intent, Activity previous)
        {
            if (activity.State == ActivityState.Stopped) { activity.PerformRestart(); activity.PerformStart(); }
            activity.Intent = intent;
            activity.PerformNewIntent(intent);
            activity.PerformResume();
            if (previous != null && previous != activity && !previous.IsFinishing && previous.State != ActivityState.Stopped) previous.PerformStop();
        }

        static void Destroy(Activity a, bool wasTop)
        {
            a.IsFinishing = true;
            if (a.State == ActivityState.Resumed) a.PerformPause();
            if (a.State is ActivityState.Paused or ActivityState.Started or ActivityState.Created) a.PerformStop();
            if (a.State != ActivityState.Destroyed) a.PerformDestroy();
            Cleanup(a);
        }

        static void Cleanup(Activity a)
        {
            lock (Stack) Stack.Remove(a);
        }

        public static void Finish(Activity activity)
        {
            if (activity.IsFinishing) return;
            activity.IsFinishing = true;
            Looper.MainLooper.Post(() =>
            {
                var wasTop = Activities.LastOrDefault() == activity;
                if (activity.State == ActivityState.Resumed) activity.PerformPause();
                if (activity.State == ActivityState.Initialized) { Cleanup(activity); return; }
                if (activity.State == ActivityState.Created)
                {
                    // finished from OnCreate: straight to OnDestroy
                    Cleanup(activity);
                    activity.PerformDestroy();
                    return;
                }
                Cleanup(activity);
                // The caller is resumed here before PerformActivityResult reaches it below,
                // whereas Android delivers OnActivityResult to the caller before the caller's
                // OnResume.
                if (wasTop) ResumeTop();
                if (activity.State is ActivityState.Paused or ActivityState.Started or ActivityState.Created) activity.PerformStop();
                if (activity.State != ActivityState.Destroyed) activity.PerformDestroy();
                if (activity.Caller != null && activity.RequestCodeFromCaller >= 0 && !activity.Caller.IsDestroyed)
                    activity.Caller.PerformActivityResult(activity.RequestCodeFromCaller, activity.ResultCode, activity.ResultData);
                if (Top == null) AndroidX.Lifecycle.ProcessLifecycleOwner.Dispatch(false);
            });
        }

        static void ResumeTop()
        {
            var top = Top;
            if (top == null) return;
            if (top.State == ActivityState.Stopped) { top.PerformRestart(); top.PerformStart(); }
            if (top.State != ActivityState.Resumed) top.PerformResume();
        }

        public static void FinishAll()
        {
            foreach (var a in Activities.AsEnumerable().Reverse()) Finish(a);
        }

        public static void MoveToBack()
        {
            var top = Top;
            if (top == null) return;
            Looper.MainLooper.Post(() =>
            {
                if (_inBackground) return;
                if (top.State == ActivityState.Resumed) top.PerformPause();
                if (top.State != ActivityState.Stopped) top.PerformStop();
                _inBackground = true;
                AndroidX.Lifecycle.ProcessLifecycleOwner.Dispatch(false);
            });
        }

        /// <summary>Bring the app back from the background (home screen -> app icon).</summary>
        public static void BringToFront()
        {
            var top = Top;
            if (top == null || !_inBackground) return;
            _inBackground = false;
            AndroidX.Lifecycle.ProcessLifecycleOwner.Dispatch(true);
            top.PerformRestart();
            top.PerformStart();
            top.PerformResume();
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        Window _window;
        View _content;

        public Dialog(Context context) : this(context, 0) { }
        /// <summary>
        /// themeResId is ignored, whereas Android applies that theme to the dialog's window.
        /// </summary>
        public Dialog(Context context, int themeResId) { Context = context; }
        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; private set; }
        public virtual Window Window => _window ??= new Window(Context as Activity, this);
        public bool IsShowing { get; private set; }
        public string TitleText { get; private set; }
        internal bool Cancelable { get; private set; } = true;
        internal object Owner;
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;
        IDialogInterfaceOnCancelListener _cancelListener;
        IDialogInterfaceOnDismissListener _dismissListener;

        public void SetContentView(View view) { _content = view; Window.SetContentView(view); }
        public void SetContentView(int layoutResID) => SetContentView(Views.LayoutInflater.From(Context).Inflate(layoutResID, null));
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);
        public void SetTitle(string title) => TitleText = title;
        public void SetTitle(int titleId) => TitleText = Context.GetString(titleId);
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => _cancelListener = listener;
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _dismissListener = listener;
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        bool _created;

        public virtual void Show()
        {
            if (IsShowing) return;
            if (!_created) { _created = true; OnCreate(null); }
            IsShowing = true;
            Device.Phone.ShowDialog(this);
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Device.Phone.HideDialog(this);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            _dismissListener?.OnDismiss(this);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            _cancelListener?.OnCancel(this);
            Dismiss();
        }

        /// <summary>
        /// Hide dismisses the dialog, which runs OnStop and raises the dismiss event and listener.
        /// In Android, Hide only makes the window invisible, and no dismiss callbacks run.
        /// </summary>
        public void Hide() => Dismiss();
        internal virtual IEnumerable<(string label, Action action)> Buttons => Enumerable.Empty<(string, Action)>();
        internal virtual string MessageText => null;
    }

    public class AlertDialog : Dialog
    {
        readonly List<(string label, Action action)> _buttons = new();
        string _message;

        protected internal AlertDialog(Context context) : base(context) { }

        internal override IEnumerable<(string label, Action action)> Buttons => _buttons;
        internal override string MessageText => _message;
        public void SetMessage(string message) => _message = message;

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog _dialog;
            public Builder(Context context) { _dialog = new AlertDialog(context); }
            /// <summary>
            /// themeResId is ignored, whereas Android builds the dialog with that theme.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }
            public Builder SetTitle(string title) { _dialog.SetTitle(title); return this; }
            public Builder SetTitle(int titleId) { _dialog.SetTitle(titleId); return this; }
            public Builder SetMessage(string message) { _dialog._message = message; return this; }
            public Builder SetMessage(int messageId) { _dialog._message = _dialog.Context.GetString(messageId); return this; }
            public Builder SetCancelable(bool cancelable) { _dialog.SetCancelable(cancelable); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, handler, -1);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, handler, -2);
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(_dialog.Context.GetString(textId), handler, -1);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(_dialog.Context.GetString(textId), handler, -2);
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { _dialog.SetOnCancelListener(listener); return this; }

            Builder Button(string text, EventHandler<DialogClickEventArgs> handler, int which)
            {
                _dialog._buttons.Add((text, () => { handler?.Invoke(_dialog, new DialogClickEventArgs(which)); _dialog.Dismiss(); }));
                return this;
            }

            /// <summary>
            /// Create returns the same AlertDialog on every call, whereas Android's builder makes a
            /// new dialog each time.
            /// </summary>
            public AlertDialog Create() => _dialog;
            public AlertDialog Show() { _dialog.Show(); return _dialog; }
        }
    }

    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public NotificationChannel(string id, Java.Lang.ICharSequence name, NotificationImportance importance) : this(id, name?.ToString(), importance) { }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
        public bool VibrationEnabled { get; private set; }
        public void EnableVibration(bool vibration) => VibrationEnabled = vibration;
    }

    public class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<string, NotificationChannel> _channels = new();
        internal readonly Dictionary<int, Notification> Shown = new();

        public static NotificationManager FromContext(Context context) => (NotificationManager)context.GetSystemService(Context.NotificationService);
        public void CreateNotificationChannel(NotificationChannel channel) { lock (_channels) _channels[channel.Id] = channel; }
        public void Notify(int id, Notification notification) { lock (Shown) Shown[id] = notification; }
        public void Cancel(int id) { lock (Shown) Shown.Remove(id); }
        public void CancelAll() { lock (Shown) Shown.Clear(); }
        /// <summary>
        /// Always true, whereas Android returns false when the user has turned off the app's
        /// notifications.
        /// </summary>
        public bool AreNotificationsEnabled() => true;
    }

    public class Notification : Java.Lang.Object { }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string Flashlight = "android.permission.FLASHLIGHT";
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }

    /// <summary>Framework resource ids (android.R).</summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 0x01020002;
            public const int Message = 0x0102000b;
        }

        public sealed class Style
        {
            public const int ThemeTranslucentNoTitleBar = 0x01030010;
        }

        public sealed class Color
        {
            public const int White = 0x0106000b;
            public const int Black = 0x0106000c;
            public const int Transparent = 0x0106000d;
        }

        public sealed class String
        {
            public const int Ok = 0x0104000a;
            public const int Cancel = 0x01040000;
            public const int Yes = 0x01040013;
            public const int No = 0x01040009;
        }

        public sealed class Layout
        {
        }

        public sealed class Attribute
        {
        }

        public sealed class Animation
        {
        }
    }
}
