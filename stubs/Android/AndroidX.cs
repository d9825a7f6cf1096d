// Stand-in for AndroidX (Xamarin.AndroidX.*): AppCompat, Fragment (fragments with their lifecycle, transactions and back
// stack), Core helpers, Lifecycle, ConstraintLayout, CardView, CoordinatorLayout, SwipeRefreshLayout, ViewPager, NestedScrollView.
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;

namespace AndroidX.Lifecycle
{
    public interface ILifecycleObserver : IJavaObject { }
    public interface ILifecycleOwner : IJavaObject { Lifecycle Lifecycle { get; } }

    public class Lifecycle : Java.Lang.Object
    {
        readonly List<ILifecycleObserver> _observers = new();
        public State CurrentState { get; internal set; } = State.Initialized;
        public virtual void AddObserver(ILifecycleObserver observer) { lock (_observers) _observers.Add(observer); }

        /// <summary>Calls the observers' methods marked with the event's attribute.</summary>
        internal void Raise(Type attributeType, State newState)
        {
            CurrentState = newState;
            ILifecycleObserver[] all;
            lock (_observers) all = _observers.ToArray();
            foreach (var o in all)
                foreach (var m in o.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    if (m.GetParameters().Length == 0 && m.IsDefined(attributeType, true))
                        m.Invoke(o, null);
        }

        public sealed class State : Java.Lang.Object
        {
            readonly int _order;
            State(int order, string name) { _order = order; Name = name; }
            public string Name { get; }
            public static readonly State Destroyed = new(0, "DESTROYED"), Initialized = new(1, "INITIALIZED"), Created = new(2, "CREATED"), Started = new(3, "STARTED"), Resumed = new(4, "RESUMED");
            public override string ToString() => Name;
        }

        public sealed class Event : Java.Lang.Object
        {
            Event() { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnCreateAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnStartAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnResumeAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnPauseAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnStopAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnDestroyAttribute : Attribute { }
        }
    }

    /// <summary>The whole app's lifecycle: started while an activity is in front, stopped when the app goes to the background.</summary>
    public sealed class ProcessLifecycleOwner : Java.Lang.Object, ILifecycleOwner
    {
        static readonly ProcessLifecycleOwner Instance = new();
        bool _started;
        public static ILifecycleOwner Get() => Instance;
        public Lifecycle Lifecycle { get; } = new();

        internal static void Dispatch(bool foreground)
        {
            if (Instance._started == foreground) return;
            Instance._started = foreground;
            if (foreground)
            {
                Instance.Lifecycle.Raise(typeof(Lifecycle.Event.OnStartAttribute), Lifecycle.State.Started);
                Instance.Lifecycle.Raise(typeof(Lifecycle.Event.OnResumeAttribute), Lifecycle.State.Resumed);
            }
            else
            {
                Instance.Lifecycle.Raise(typeof(Lifecycle.Event.OnPauseAttribute), Lifecycle.State.Started);
                Instance.Lifecycle.Raise(typeof(Lifecycle.Event.OnStopAttribute), Lifecycle.State.Created);
            }
        }
    }
}

namespace AndroidX.Activity
{
    public abstract class OnBackPressedCallback : Java.Lang.Object
    {
        protected OnBackPressedCallback(bool enabled) { Enabled = enabled; }
        public bool Enabled { get; set; }
        public abstract void HandleOnBackPressed();
        internal OnBackPressedDispatcher Dispatcher;
        public void Remove() => Dispatcher?.Remove(this);
    }

    public sealed class OnBackPressedDispatcher : Java.Lang.Object
    {
        readonly List<OnBackPressedCallback> _callbacks = new();
        readonly Action _fallback;
        internal OnBackPressedDispatcher(Action fallback) { _fallback = fallback; }
        public void AddCallback(OnBackPressedCallback callback) { callback.Dispatcher = this; _callbacks.Add(callback); }
        /// <summary>
        /// The owner is ignored in this stub, so the callback stays until removed; AndroidX keeps
        /// it active only while the owner is started and drops it when the owner is destroyed.
        /// </summary>
        public void AddCallback(ILifecycleOwner owner, OnBackPressedCallback callback) => AddCallback(callback);
        internal void Remove(OnBackPressedCallback callback) => _callbacks.Remove(callback);
        public bool HasEnabledCallbacks => _callbacks.Any(c => c.Enabled);

        public void OnBackPressed()
        {
            var c = _callbacks.LastOrDefault(x => x.Enabled);
            if (c != null) c.HandleOnBackPressed(); else _fallback();
        }
    }

    public class ComponentActivity : Android.App.Activity, ILifecycleOwner
    {
        OnBackPressedDispatcher _dispatcher;
        public ComponentActivity() { }
        protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Lifecycle.Lifecycle Lifecycle { get; } = new();
        public OnBackPressedDispatcher OnBackPressedDispatcher => _dispatcher ??= new OnBackPressedDispatcher(base.OnBackPressed);
        public override void OnBackPressed() => OnBackPressedDispatcher.OnBackPressed();
        protected override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnCreateAttribute), AndroidX.Lifecycle.Lifecycle.State.Created); }
        protected override void OnStart() { base.OnStart(); Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnStartAttribute), AndroidX.Lifecycle.Lifecycle.State.Started); }
        protected override void OnResume() { base.OnResume(); Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnResumeAttribute), AndroidX.Lifecycle.Lifecycle.State.Resumed); }
        protected override void OnPause() { Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnPauseAttribute), AndroidX.Lifecycle.Lifecycle.State.Started); base.OnPause(); }
        protected override void OnStop() { Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnStopAttribute), AndroidX.Lifecycle.Lifecycle.State.Created); base.OnStop(); }
        protected override void OnDestroy() { Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnDestroyAttribute), AndroidX.Lifecycle.Lifecycle.State.Destroyed); base.OnDestroy(); }
    }
}

namespace AndroidX.Fragment.App
{
    /// <summary>An activity hosting fragments: its lifecycle moves its fragments; back pops the fragment back stack first.</summary>
    public class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        FragmentManager _fm;
        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => _fm ??= new FragmentManager(this, null);

        protected override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); SupportFragmentManager.DispatchState(FragmentState.ActivityCreated); }
        protected override void OnStart() { base.OnStart(); SupportFragmentManager.DispatchState(FragmentState.Started); }
        protected override void OnResume() { base.OnResume(); SupportFragmentManager.DispatchState(FragmentState.Resumed); }
        protected override void OnPause() { SupportFragmentManager.DispatchState(FragmentState.Started); base.OnPause(); }
        protected override void OnStop() { SupportFragmentManager.DispatchState(FragmentState.ActivityCreated); base.OnStop(); }
        protected override void OnDestroy() { SupportFragmentManager.DispatchState(FragmentState.Initializing); base.OnDestroy(); }

        public override void OnBackPressed()
        {
            if (!OnBackPressedDispatcher.HasEnabledCallbacks && SupportFragmentManager.HandleBack()) return;
            base.OnBackPressed();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Every fragment of this manager gets every result in this stub; AndroidX routes a
            // fragment-started request only to the fragment that started it.
            foreach (var f in SupportFragmentManager.Fragments.ToList()) f.OnActivityResult(requestCode, (int)resultCode, data);
        }

        /// <summary>
        /// Results are not passed on to fragments here, unlike AndroidX's FragmentActivity, which
        /// forwards them to the requesting fragment.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }

    internal enum FragmentState { Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4 }

    public class Fragment : Java.Lang.Object, ILifecycleOwner
    {
        internal FragmentState State;
        internal FragmentManager Manager;
        internal int ContainerId;
        FragmentManager _childManager;
        Bundle _arguments;

        public Fragment() { }
        public Fragment(int contentLayoutId) { ContentLayoutId = contentLayoutId; }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal int ContentLayoutId { get; }
        public Lifecycle.Lifecycle Lifecycle { get; } = new();
        public FragmentActivity Activity => Manager?.HostActivity;
        public Context Context => Activity;
        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to an activity.");
        public Context RequireContext() => Context ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to a context.");
        public virtual View View { get; internal set; }
        public Bundle Arguments
        {
            get => _arguments;
            set => _arguments = value;
        }
        public string Tag { get; internal set; }
        public int Id => ContainerId;
        public Fragment ParentFragment => Manager?.ParentFragment;
        public FragmentManager FragmentManager => Manager;
        /// <summary>Moves with this fragment: made when first asked for, it starts in the state this fragment has reached.</summary>
        public FragmentManager ChildFragmentManager => _childManager ??= new FragmentManager(null, this) { _state = State };
        internal FragmentManager ChildManagerIfAny => _childManager;
        public bool IsAdded => Manager != null && State > FragmentState.Initializing && !IsRemoving;
        public bool IsDetached { get; internal set; }
        public bool IsHidden { get; internal set; }
        public bool IsRemoving { get; internal set; }
        public bool IsVisible => IsAdded && !IsHidden && View != null && View.Visibility == ViewStates.Visible;
        /// <summary>
        /// Always false in this stub; AndroidX reports true once the fragment's state has been
        /// saved.
        /// </summary>
        public bool IsStateSaved => false;
        public bool HasOptionsMenu { get; set; }
        public bool MenuVisibility { get; private set; } = true;
        public Resources Resources => Resources.Current;
        public LayoutInflater LayoutInflater => OnGetLayoutInflater(null);
        public Fragment TargetFragment { get; private set; }
        public int TargetRequestCode { get; private set; }

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public virtual void SetMenuVisibility(bool menuVisible) => MenuVisibility = menuVisible;
        public void StartActivity(Intent intent) => RequireActivity().StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => RequireActivity().StartActivityForResult(intent, requestCode);
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // No dialog is shown and no user is asked, unlike AndroidX; the results come from
            // PackageManager.Request and arrive on a later main-looper turn.
            var results = permissions.Select(Android.Content.PM.PackageManager.Request).ToArray();
            Looper.MainLooper.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }
        /// <summary>
        /// Always false in this stub; AndroidX returns true after the user has denied the
        /// permission without asking never to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnCreateAttribute), AndroidX.Lifecycle.Lifecycle.State.Created); }
        public virtual LayoutInflater OnGetLayoutInflater(Bundle savedInstanceState) => global::Android.Views.LayoutInflater.From(Activity ?? Application.Context);
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            ContentLayoutId != 0 ? inflater.Inflate(ContentLayoutId, container, false) : null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnStartAttribute), AndroidX.Lifecycle.Lifecycle.State.Started); }
        public virtual void OnResume() { Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnResumeAttribute), AndroidX.Lifecycle.Lifecycle.State.Resumed); }
        public virtual void OnPause() { Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnPauseAttribute), AndroidX.Lifecycle.Lifecycle.State.Started); }
        public virtual void OnStop() { Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnStopAttribute), AndroidX.Lifecycle.Lifecycle.State.Created); }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { Lifecycle.Raise(typeof(Lifecycle.Lifecycle.Event.OnDestroyAttribute), AndroidX.Lifecycle.Lifecycle.State.Destroyed); }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnLowMemory() { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnAttachFragment(Fragment childFragment) { }
        public override string ToString() => GetType().Name + (Tag != null ? "{" + Tag + "}" : "");
    }

    /// <summary>A fragment shown as a dialog window (its view is the dialog's content).</summary>
    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2, StyleNoInput = 3;
        Dialog _dialog;
        bool _dismissed;

        public DialogFragment() { }
        public DialogFragment(int contentLayoutId) : base(contentLayoutId) { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog => _dialog;
        public bool ShowsDialog { get; set; } = true;
        public bool Cancelable { get; set; } = true;
        /// <summary>
        /// Fixed at 0 in this stub; AndroidX returns the theme given to SetStyle.
        /// </summary>
        public virtual int Theme => 0;
        public int Style { get; private set; }
        /// <summary>
        /// The theme argument is dropped here; AndroidX stores it and uses it for the dialog.
        /// </summary>
        public void SetStyle(int style, int theme) => Style = style;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext(), Theme);

        public virtual void Show(FragmentManager manager, string tag)
        {
            _dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            _dismissed = false;
            transaction.Add(this, tag);
            return transaction.Commit();
        }

        public virtual void Dismiss() => DismissInternal(false);

        void DismissInternal(bool allowStateLoss)
        {
            if (_dismissed) return;
            _dismissed = true;
            if (_dialog?.IsShowing == true) _dialog.Dismiss();
            if (Manager != null && !IsRemoving) Manager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        public virtual void OnCancel(IDialogInterface dialog) { }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!_dismissed) DismissInternal(true);
        }

        internal void CreateDialog(LayoutInflater inflater)
        {
            _dialog = OnCreateDialog(null);
            _dialog.SetCancelable(Cancelable);
            _dialog.SetOnCancelListener(this);
            _dialog.SetOnDismissListener(this);
            _dialog.Owner = this;
            View = OnCreateView(inflater, null, null);
            if (View != null) _dialog.SetContentView(View);
        }

        internal void ShowDialog() { if (_dialog != null && !_dismissed) _dialog.Show(); }
        internal void HideDialog() { if (_dialog?.IsShowing == true) { _dialog.SetOnDismissListener(null); _dialog.Dismiss(); _dialog.SetOnDismissListener(this); } }
        internal void DestroyDialog() { if (_dialog != null) { _dialog.SetOnDismissListener(null); if (_dialog.IsShowing) _dialog.Dismiss(); } _dialog = null; }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> _added = new();
        readonly List<BackStackRecord> _backStack = new();
        readonly List<FragmentTransaction> _pending = new();
        readonly FragmentActivity _activity;
        readonly Fragment _parent;
        internal FragmentState _state;
        bool _executing;

        internal FragmentManager(FragmentActivity activity, Fragment parent) { _activity = activity; _parent = parent; }

        internal FragmentActivity HostActivity => _activity ?? _parent?.Activity;
        internal Fragment ParentFragment => _parent;
        public IList<Fragment> Fragments => _added.Where(f => !f.IsRemoving).ToList();
        public int BackStackEntryCount => _backStack.Count;
        public IBackStackEntry GetBackStackEntryAt(int index) => _backStack[index];
        public bool IsDestroyed => _state == FragmentState.Initializing && (_activity?.IsDestroyed ?? false);
        /// <summary>
        /// Always false in this stub, so commits are never refused for saved state; AndroidX
        /// reports true once the host has saved its state.
        /// </summary>
        public bool IsStateSaved => false;
        public Fragment PrimaryNavigationFragment { get; internal set; }
        public event EventHandler BackStackChanged;
        readonly List<IOnBackStackChangedListener> _backListeners = new();

        public FragmentTransaction BeginTransaction() => new(this);
        public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag && tag != null) ?? _backStack.SelectMany(b => b.Removed).LastOrDefault(f => f.Tag == tag && tag != null);

        public interface IBackStackEntry : IJavaObject { int Id { get; } string Name { get; } }
        public interface IOnBackStackChangedListener : IJavaObject { void OnBackStackChanged(); }

        internal void Enqueue(FragmentTransaction t)
        {
            _pending.Add(t);
            Looper.MainLooper.Post(() => ExecutePendingTransactions());
        }

        public bool ExecutePendingTransactions()
        {
            if (_executing) return false;
            var any = false;
            _executing = true;
            try
            {
                while (_pending.Count > 0)
                {
                    var t = _pending[0];
                    _pending.RemoveAt(0);
                    Execute(t);
                    any = true;
                }
            }
            finally { _executing = false; }
            return any;
        }

        internal void ExecuteNow(FragmentTransaction t)
        {
            ExecutePendingTransactions();
            Execute(t);
        }

        void Execute(FragmentTransaction t)
        {
            var record = t.AddToBackStackName != null || t.AddedToBackStack ? new BackStackRecord(_backStack.Count, t.AddToBackStackName) : null;
            foreach (var op in t.Ops)
            {
                switch (op.Kind)
                {
                    case OpKind.Add:
                        AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        record?.Added.Add(op.Fragment);
                        break;
                    case OpKind.Replace:
                        foreach (var old in _added.Where(f => f.ContainerId == op.ContainerId && f != op.Fragment).ToList())
                        {
                            RemoveFragment(old, record != null);
                            record?.Removed.Add(old);
                        }
                        AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        record?.Added.Add(op.Fragment);
                        break;
                    case OpKind.Remove:
                        RemoveFragment(op.Fragment, record != null);
                        record?.Removed.Add(op.Fragment);
                        break;
                    case OpKind.Hide:
                        SetHidden(op.Fragment, true);
                        record?.Hidden.Add(op.Fragment);
                        break;
                    case OpKind.Show:
                        SetHidden(op.Fragment, false);
                        record?.Shown.Add(op.Fragment);
                        break;
                    case OpKind.Detach:
                        op.Fragment.IsDetached = true;
                        MoveTo(op.Fragment, FragmentState.Created);
                        break;
                    case OpKind.Attach:
                        op.Fragment.IsDetached = false;
                        MoveTo(op.Fragment, _state);
                        break;
                    case OpKind.Primary:
                        PrimaryNavigationFragment = op.Fragment;
                        break;
                }
            }
            if (record != null)
            {
                _backStack.Add(record);
                RaiseBackStackChanged();
            }
        }

        void AddFragment(Fragment f, int containerId, string tag)
        {
            if (_added.Contains(f) && !f.IsRemoving) return;
            f.Manager = this;
            f.ContainerId = containerId;
            if (tag != null) f.Tag = tag;
            f.IsRemoving = false;
            f.IsHidden = false;
            _added.Remove(f);
            _added.Add(f);
            (_parent)?.OnAttachFragment(f);
            MoveTo(f, _state);
        }

        void RemoveFragment(Fragment f, bool keepForBackStack)
        {
            if (!_added.Contains(f)) return;
            f.IsRemoving = true;
            MoveTo(f, keepForBackStack ? FragmentState.Created : FragmentState.Initializing);
            _added.Remove(f);
            if (!keepForBackStack) f.Manager = null;
        }

        void SetHidden(Fragment f, bool hidden)
        {
            if (f.IsHidden == hidden) return;
            f.IsHidden = hidden;
            if (f.View != null) f.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            f.OnHiddenChanged(hidden);
        }

        internal void DispatchState(FragmentState state)
        {
            _state = state;
            foreach (var f in _added.ToList()) MoveTo(f, f.IsDetached ? (FragmentState)Math.Min((int)state, (int)FragmentState.Created) : state);
        }

        ViewGroup FindContainer(int id)
        {
            if (id == 0) return null;
            if (_parent != null) return _parent.View?.FindViewById(id) as ViewGroup;
            return _activity?.FindViewById(id) as ViewGroup;
        }

        void MoveTo(Fragment f, FragmentState target)
        {
            var dialog = f as DialogFragment;
            var asDialog = dialog != null && dialog.ShowsDialog && f.ContainerId == 0;
            while (f.State < target)
            {
                switch (f.State)
                {
                    case FragmentState.Initializing:
                        f.OnAttach(HostActivity);
                        f.OnCreate(null);
                        f.State = FragmentState.Created;
                        break;
                    case FragmentState.Created:
                        var inflater = f.OnGetLayoutInflater(null);
                        if (asDialog)
                        {
                            dialog.CreateDialog(inflater);
                        }
                        else
                        {
                            var container = FindContainer(f.ContainerId);
                            if (f.ContainerId != 0 && container == null)
                                throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + f.ContainerId.ToString("x") + " (" + global::Android.Content.Res.ResourceTable.NameOf(f.ContainerId)?.name + ") for fragment " + f);
                            f.View = f.OnCreateView(inflater, container, null);
                            if (f.View != null)
                            {
                                if (f.IsHidden) f.View.Visibility = ViewStates.Gone;
                                if (container != null && f.View.Parent == null) container.AddView(f.View);
                            }
                        }
                        if (f.View != null) f.OnViewCreated(f.View, null);
                        f.OnActivityCreated(null);
                        f.OnViewStateRestored(null);
                        f.State = FragmentState.ActivityCreated;
                        f.ChildManagerIfAny?.DispatchState(FragmentState.ActivityCreated);
                        break;
                    case FragmentState.ActivityCreated:
                        f.OnStart();
                        f.State = FragmentState.Started;
                        if (asDialog) dialog.ShowDialog();
                        f.ChildManagerIfAny?.DispatchState(FragmentState.Started);
                        break;
                    case FragmentState.Started:
                        f.OnResume();
                        f.State = FragmentState.Resumed;
                        f.ChildManagerIfAny?.DispatchState(FragmentState.Resumed);
                        break;
                }
            }
            while (f.State > target)
            {
                switch (f.State)
                {
                    case FragmentState.Resumed:
                        f.ChildManagerIfAny?.DispatchState(FragmentState.Started);
                        f.OnPause();
                        f.State = FragmentState.Started;
                        break;
                    case FragmentState.Started:
                        f.ChildManagerIfAny?.DispatchState(FragmentState.ActivityCreated);
                        f.OnStop();
                        if (asDialog) dialog.HideDialog();
                        f.State = FragmentState.ActivityCreated;
                        break;
                    case FragmentState.ActivityCreated:
                        f.ChildManagerIfAny?.DispatchState(FragmentState.Created);
                        // The filled bundle is thrown away and every later callback gets null
                        // saved state, unlike AndroidX, which keeps and restores it.
                        f.OnSaveInstanceState(new Bundle());
                        f.OnDestroyView();
                        if (asDialog) dialog.DestroyDialog();
                        if (f.View?.Parent is ViewGroup parent) parent.RemoveView(f.View);
                        f.View = null;
                        f.State = FragmentState.Created;
                        break;
                    case FragmentState.Created:
                        f.ChildManagerIfAny?.DispatchState(FragmentState.Initializing);
                        f.OnDestroy();
                        f.OnDetach();
                        f.State = FragmentState.Initializing;
                        break;
                }
            }
        }

        public void PopBackStack() => Looper.MainLooper.Post(() => PopBackStackImmediate());
        public void PopBackStack(string name, int flags) => Looper.MainLooper.Post(() => PopBackStackImmediate(name, flags));
        public void PopBackStack(int id, int flags) => Looper.MainLooper.Post(() => PopBackStackImmediate(id, flags));
        public const int PopBackStackInclusive = 1;

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            if (_backStack.Count == 0) return false;
            Pop(_backStack[^1]);
            RaiseBackStackChanged();
            return true;
        }

        public bool PopBackStackImmediate(string name, int flags)
        {
            ExecutePendingTransactions();
            var index = name == null ? (flags & PopBackStackInclusive) != 0 ? 0 : _backStack.Count - 1 : _backStack.FindLastIndex(b => b.Name == name);
            if (index < 0 || _backStack.Count == 0) return false;
            if ((flags & PopBackStackInclusive) == 0 && name != null) index++;
            if (index >= _backStack.Count) return false;
            while (_backStack.Count > index) Pop(_backStack[^1]);
            RaiseBackStackChanged();
            return true;
        }

        public bool PopBackStackImmediate(int id, int flags)
        {
            ExecutePendingTransactions();
            var index = _backStack.FindIndex(b => b.Id == id);
            if (index < 0) return false;
            if ((flags & PopBackStackInclusive) == 0) index++;
            while (_backStack.Count > index) Pop(_backStack[^1]);
            RaiseBackStackChanged();
            return true;
        }

        void Pop(BackStackRecord record)
        {
            _backStack.Remove(record);
            foreach (var f in record.Added.AsEnumerable().Reverse()) RemoveFragment(f, false);
            foreach (var f in record.Removed) AddFragment(f, f.ContainerId, f.Tag);
            foreach (var f in record.Hidden) SetHidden(f, false);
            foreach (var f in record.Shown) SetHidden(f, true);
        }

        void RaiseBackStackChanged()
        {
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            foreach (var l in _backListeners.ToArray()) l.OnBackStackChanged();
        }

        /// <summary>Back: a child manager of the visible fragments first, then this back stack.</summary>
        internal bool HandleBack()
        {
            ExecutePendingTransactions();
            foreach (var f in _added.Where(f => f.IsVisible && f.State >= FragmentState.Started).Reverse().ToList())
                if (f.ChildManagerIfAny?.HandleBack() == true) return true;
            return PopBackStackImmediate();
        }

        sealed class BackStackRecord : Java.Lang.Object, IBackStackEntry
        {
            public BackStackRecord(int id, string name) { Id = id; Name = name; }
            public int Id { get; }
            public string Name { get; }
            public readonly List<Fragment> Added = new(), Removed = new(), Hidden = new(), Shown = new();
        }
    }

    internal enum OpKind { Add, Replace, Remove, Hide, Show, Attach, Detach, Primary }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _manager;
        internal readonly List<(OpKind Kind, Fragment Fragment, int ContainerId, string Tag)> Ops = new();
        internal string AddToBackStackName;
        internal bool AddedToBackStack;
        bool _committed;

        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

        public FragmentTransaction Add(Fragment fragment, string tag) { Ops.Add((OpKind.Add, fragment, 0, tag)); return this; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) { Ops.Add((OpKind.Add, fragment, containerViewId, null)); return this; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { Ops.Add((OpKind.Add, fragment, containerViewId, tag)); return this; }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) { Ops.Add((OpKind.Replace, fragment, containerViewId, null)); return this; }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) { Ops.Add((OpKind.Replace, fragment, containerViewId, tag)); return this; }
        public FragmentTransaction Remove(Fragment fragment) { Ops.Add((OpKind.Remove, fragment, 0, null)); return this; }
        public FragmentTransaction Hide(Fragment fragment) { Ops.Add((OpKind.Hide, fragment, 0, null)); return this; }
        public FragmentTransaction Show(Fragment fragment) { Ops.Add((OpKind.Show, fragment, 0, null)); return this; }
        public FragmentTransaction Attach(Fragment fragment) { Ops.Add((OpKind.Attach, fragment, 0, null)); return this; }
        public FragmentTransaction Detach(Fragment fragment) { Ops.Add((OpKind.Detach, fragment, 0, null)); return this; }
        public FragmentTransaction AddToBackStack(string name) { AddedToBackStack = true; AddToBackStackName = name; return this; }
        /// <summary>
        /// Animations are ignored in this stub and fragments change at once; AndroidX plays the
        /// given animations.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public bool IsEmpty => Ops.Count == 0;
        public const int TransitFragmentOpen = 4097, TransitFragmentClose = 8194, TransitFragmentFade = 4099, TransitNone = 0;

        /// <summary>
        /// Always returns 0 in this stub; AndroidX returns the back-stack entry id, or a negative
        /// number when the transaction is not added to the back stack.
        /// </summary>
        public int Commit() { Check(); _manager.Enqueue(this); return 0; }
        public int CommitAllowingStateLoss() => Commit();
        public void CommitNow() { Check(); _manager.ExecuteNow(this); }
        public void CommitNowAllowingStateLoss() => CommitNow();

        void Check()
        {
            if (_committed) throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
        }
    }

    /// <summary>Pages as fragments: instantiated into the pager (the container) when the pager populates.</summary>
    public abstract class FragmentStatePagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        public const int BehaviorSetUserVisibleHint = 0, BehaviorResumeOnlyCurrentFragment = 1;
        readonly FragmentManager _fm;
        FragmentTransaction _transaction;
        readonly Dictionary<int, Fragment> _fragments = new();
        Fragment _primary;

        protected FragmentStatePagerAdapter(FragmentManager fm) : this(fm, BehaviorSetUserVisibleHint) { }
        /// <summary>
        /// The behavior is ignored here, so pages off the current one still reach Resumed; AndroidX
        /// with BehaviorResumeOnlyCurrentFragment keeps them at Started.
        /// </summary>
        protected FragmentStatePagerAdapter(FragmentManager fm, int behavior) { _fm = fm; }
        protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Fragment GetItem(int position);

        public override void StartUpdate(ViewGroup container)
        {
            if (container.Id == -1) throw new Java.Lang.IllegalStateException("ViewPager with adapter " + this + " requires a view id");
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (_fragments.TryGetValue(position, out var existing)) return existing;
            _transaction ??= _fm.BeginTransaction();
            var fragment = GetItem(position);
            fragment.SetMenuVisibility(false);
            _fragments[position] = fragment;
            _transaction.Add(container.Id, fragment);
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            _transaction ??= _fm.BeginTransaction();
            _fragments.Remove(position);
            _transaction.Remove((Fragment)@object);
        }

        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var fragment = @object as Fragment;
            if (fragment == _primary) return;
            _primary?.SetMenuVisibility(false);
            fragment?.SetMenuVisibility(true);
            _primary = fragment;
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (_transaction == null) return;
            var t = _transaction;
            _transaction = null;
            t.CommitNowAllowingStateLoss();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => (@object as Fragment)?.View == view;
    }

    public abstract class FragmentPagerAdapter : FragmentStatePagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm) : base(fm) { }
        protected FragmentPagerAdapter(FragmentManager fm, int behavior) : base(fm, behavior) { }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public AppCompatDelegate Delegate { get; } = new();
    }

    public class ActionBar : Java.Lang.Object
    {
        readonly AndroidX.AppCompat.Widget.Toolbar _toolbar;
        internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { _toolbar = toolbar; }
        public string Title { get => _toolbar?.Title; set { if (_toolbar != null) _toolbar.Title = value; } }
        /// <summary>
        /// Hide and Show do nothing in this stub; AndroidX hides and shows the action bar.
        /// </summary>
        public void Hide() { }
        public void Show() { }
    }

    public class AppCompatDelegate : Java.Lang.Object
    {
        public const int ModeNightNo = 1, ModeNightYes = 2, ModeNightFollowSystem = -1;
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context) { }

        public new class Builder : Android.App.AlertDialog.Builder
        {
            public Builder(Context context) : base(context) { }
            public Builder(Context context, int themeResId) : base(context, themeResId) { }
        }
    }
}

namespace AndroidX.AppCompat.View
{
    // Imported by the app next to Android.Views (whose ContextThemeWrapper it uses); nothing of this namespace is called.
    internal static class NamespaceMarker { }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context) { }
        public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context context) : base(context) { }
        public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatImageButton : ImageButton
    {
        public AppCompatImageButton(Context context) : base(context) { }
        public AppCompatImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context context) : base(context) { }
        public AppCompatCheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatCheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatCheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatRadioButton : RadioButton
    {
        public AppCompatRadioButton(Context context) : base(context) { }
        public AppCompatRadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AppCompatRadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatSpinner : Spinner
    {
        public AppCompatSpinner(Context context) : base(context) { }
        public AppCompatSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SwitchCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected SwitchCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ColorStateList ThumbTintList { get; set; }
        public ColorStateList TrackTintList { get; set; }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public IMenu Menu { get; } = new Android.Views.Menu();
        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        internal void ClickMenuItem(IMenuItem item) => MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, item));

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }

    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Query { get; private set; } = "";
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// The context is ignored here and Resources.Current is used; AndroidX uses the given
        /// context's resources and theme.
        /// </summary>
        public static Drawable GetDrawable(Context context, int id) => global::Android.Content.Res.Resources.Current.GetDrawable(id);
        public static Color GetColor(Context context, int id) => global::Android.Content.Res.Resources.Current.GetColor(id);
        public static ColorStateList GetColorStateList(Context context, int id) => global::Android.Content.Res.Resources.Current.GetColorStateList(id);
        public static Java.Util.Concurrent.IExecutor GetMainExecutor(Context context) => MainExecutor.Instance;
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
        public static void StartActivity(Context context, Intent intent, Bundle options) => context.StartActivity(intent);

        sealed class MainExecutor : Java.Lang.Object, Java.Util.Concurrent.IExecutor
        {
            public static readonly MainExecutor Instance = new();
            public void Execute(Java.Lang.IRunnable command) => Looper.MainLooper.Post(command.Run);
        }
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetDrawable(id, theme);
        public static Color GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColor(id, theme);
        public static ColorStateList GetColorStateList(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColorStateList(id, theme);
        public static Typeface GetFont(Context context, int id) => Typeface.Font(global::Android.Content.Res.ResourceTable.NameOf(id)?.name ?? "font");
        public static float GetFloat(Android.Content.Res.Resources res, int id) => res.GetDimension(id);
    }
}

namespace AndroidX.Core.App
{
    public class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new();
        /// <summary>
        /// Always true in this stub; AndroidX reports whether the user has allowed notifications
        /// for the app.
        /// </summary>
        public bool AreNotificationsEnabled() => true;
        public void CancelAll() => NotificationManager.FromContext(Application.Context)?.CancelAll();
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
        public static WindowInsetsCompat GetRootWindowInsets(Android.Views.View view) => view == null ? null : new WindowInsetsCompat(view);
        public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;
        public static void SetBackgroundTintList(Android.Views.View view, ColorStateList tint) => view.BackgroundTintList = tint;
        public static bool IsAttachedToWindow(Android.Views.View view) => view.IsAttachedToWindow;
        public static bool IsLaidOut(Android.Views.View view) => view.IsLaidOut;
    }

    /// <summary>Window insets; the soft keyboard (ime) is visible while an editable field has focus.</summary>
    public class WindowInsetsCompat : Java.Lang.Object
    {
        readonly Android.Views.View _view;
        internal WindowInsetsCompat(Android.Views.View view) { _view = view; }

        /// <summary>
        /// The keyboard counts as visible only while an EditText has focus; any other non-zero mask
        /// is always visible, unlike AndroidX, which reports the window's real state.
        /// </summary>
        public bool IsVisible(int typeMask) => typeMask == Type.Ime() ? _view.RootView.FindFocus() is EditText : typeMask != 0;
        /// <summary>
        /// A fixed 800-pixel bottom inset stands for the keyboard, other sides always 0; AndroidX
        /// reports measured insets.
        /// </summary>
        public AndroidX.Core.Graphics.Insets SystemWindowInsets => new(0, 0, 0, IsVisible(Type.Ime()) ? 800 : 0);
        public AndroidX.Core.Graphics.Insets GetInsets(int typeMask) => new(0, 0, 0, IsVisible(typeMask) && typeMask == Type.Ime() ? 800 : 0);

        public static class Type
        {
            public static int Ime() => 8;
        }
    }
}

namespace AndroidX.Core.Graphics
{
    public sealed class Insets : Java.Lang.Object
    {
        public Insets(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
}

namespace AndroidX.Core.Widget
{
    public static class ImageViewCompat
    {
        public static void SetImageTintList(ImageView view, ColorStateList tintList) => view.ImageTintList = tintList;
    }

    public abstract class NestedScrollViewBase : FrameLayout
    {
        protected NestedScrollViewBase(Context context) : base(context) { }
        protected NestedScrollViewBase(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected NestedScrollViewBase(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected NestedScrollViewBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected sealed override void OnAttachedToWindow() => ((NestedScrollView)this).OnAttachedToWindow();
    }

    public class NestedScrollView : NestedScrollViewBase
    {
        IOnScrollChangeListener _listener;
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new virtual void OnAttachedToWindow() { }
        public bool FillViewport { get; set; }
        public bool SmoothScrollingEnabled { get; set; } = true;
        public void SetOnScrollChangeListener(IOnScrollChangeListener listener) => _listener = listener;
        /// <summary>
        /// Jumps at once with no animation, unlike AndroidX, which scrolls smoothly.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollToNotify(x, y);
        public void FullScroll(FocusSearchDirection direction) => ScrollToNotify(0, direction == FocusSearchDirection.Down ? int.MaxValue / 2 : 0);

        /// <summary>A scroll (the device's "scroll" command): listeners see the new position.</summary>
        internal void ScrollToNotify(int x, int y)
        {
            var ox = ScrollX; var oy = ScrollY;
            ScrollTo(x, y);
            RaiseScrollChanged(x, y, ox, oy);
            _listener?.OnScrollChange(this, x, y, ox, oy);
        }

        public interface IOnScrollChangeListener : IJavaObject { void OnScrollChange(NestedScrollView v, int scrollX, int scrollY, int oldScrollX, int oldScrollY); }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Does no measuring in this stub; AndroidX measures and places children by their
        /// constraints.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p as LayoutParams ?? new LayoutParams(p);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (LayoutInflater.ReadLayoutParams(null, attrs) is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }
            public const int Parent = 0, Unset = -1;
            public float VerticalBias { get; set; } = 0.5f;
        }
    }

    public class Guideline : Android.Views.View
    {
        public Guideline(Context context) : base(context) { }
        public Guideline(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Group : Android.Views.View
    {
        public Group(Context context) : base(context) { }
        public Group(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Barrier : Android.Views.View
    {
        public Barrier(Context context) : base(context) { }
        public Barrier(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CardView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual float Radius { get; set; }
        public ColorStateList CardBackgroundColor { get; private set; }
        public void SetCardBackgroundColor(Color color) => CardBackgroundColor = ColorStateList.ValueOf(color);
        public void SetCardBackgroundColor(ColorStateList color) => CardBackgroundColor = color;
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CoordinatorLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p as LayoutParams ?? new LayoutParams(p);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                var name = attrs?.GetAttributeValue(XmlAttributeSet.AppNs, "layout_behavior");
                if (name != null) Behavior = Behavior.Create(name, c, attrs);
            }
            Behavior _behavior;
            public Behavior Behavior { get => _behavior; set { _behavior = value; } }
            public GravityFlags Gravity { get; set; }
        }

        public abstract class Behavior : Java.Lang.Object
        {
            protected Behavior() { }
            protected Behavior(Context context, IAttributeSet attrs) { }
            protected Behavior(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            internal static Behavior Create(string name, Context context, IAttributeSet attrs)
            {
                var key = name.Replace('$', '.');
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    foreach (var t in SafeTypes(asm))
                        if (typeof(Behavior).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition &&
                            (string.Equals(t.FullName?.Replace('+', '.'), key, StringComparison.OrdinalIgnoreCase) ||
                             key.EndsWith("." + t.Name, StringComparison.OrdinalIgnoreCase)))
                        {
                            var ctor = t.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                            if (ctor != null) return (Behavior)ctor.Invoke(new object[] { context, attrs });
                            if (t.GetConstructor(Type.EmptyTypes) != null) return (Behavior)Activator.CreateInstance(t);
                        }
                return null;
            }

            static IEnumerable<Type> SafeTypes(System.Reflection.Assembly a)
            {
                try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null)!; }
            }

            public virtual bool OnInterceptTouchEvent(CoordinatorLayout parent, Android.Views.View child, MotionEvent ev) => false;
            public virtual bool OnTouchEvent(CoordinatorLayout parent, Android.Views.View child, MotionEvent ev) => false;
        }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        /// <summary>
        /// The colors are ignored here; AndroidX applies them to the refresh spinner.
        /// </summary>
        public void SetColorSchemeResources(params int[] colorResIds) { }
        protected override void Dispose(bool disposing) => base.Dispose(disposing);

        /// <summary>The user pulled down to refresh (the device's "pull" command).</summary>
        internal void PerformRefresh()
        {
            if (!Enabled) return;
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }

        public interface IOnRefreshListener : IJavaObject { void OnRefresh(); }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1, PositionNone = -2;
        readonly List<Android.Database.DataSetObserver> _observers = new();

        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.IllegalStateException("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public virtual void NotifyDataSetChanged() { foreach (var o in _observers.ToArray()) o.OnChanged(); }
        public void RegisterDataSetObserver(Android.Database.DataSetObserver observer) => _observers.Add(observer);
        public void UnregisterDataSetObserver(Android.Database.DataSetObserver observer) => _observers.Remove(observer);
    }

    /// <summary>Pages from an adapter: the current one (± OffscreenPageLimit) instantiated, only the current shown.</summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter _adapter;
        int _current;
        int _offscreen = 1;
        readonly Dictionary<int, Java.Lang.Object> _items = new();
        readonly List<IOnPageChangeListener> _listeners = new();
        Observer _observer;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.UnregisterDataSetObserver(_observer);
                    _adapter.StartUpdate(this);
                    foreach (var kv in _items.ToList()) _adapter.DestroyItem(this, kv.Key, kv.Value);
                    _adapter.FinishUpdate(this);
                    _items.Clear();
                }
                _adapter = value;
                _current = 0;
                if (_adapter != null)
                {
                    _adapter.RegisterDataSetObserver(_observer ??= new Observer(this));
                    Populate();
                }
                AdapterChange?.Invoke(this, EventArgs.Empty);
            }
        }

        public int CurrentItem { get => _current; set => SetCurrentItem(value, true); }
        public int OffscreenPageLimit { get => _offscreen; set { _offscreen = Math.Max(1, value); Populate(); } }
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler AdapterChange;

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);
        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Remove(listener);
        public void ClearOnPageChangeListeners() => _listeners.Clear();

        /// <summary>
        /// Touches are never handled, so pages cannot be swiped in this stub; AndroidX pages on
        /// horizontal drags.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent ev) => false;
        public override bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public override bool CanScrollHorizontally(int direction) => _adapter != null && (direction < 0 ? _current > 0 : _current < _adapter.Count - 1);
        protected override void Dispose(bool disposing) => base.Dispose(disposing);

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count == 0) return;
            item = Math.Clamp(item, 0, _adapter.Count - 1);
            var changed = item != _current;
            _current = item;
            Populate();
            if (!changed) return;
            foreach (var l in _listeners.ToArray()) l.OnPageSelected(item);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        /// <summary>The child views that show the current page.</summary>
        internal IEnumerable<Android.Views.View> CurrentPageViews =>
            _items.TryGetValue(_current, out var obj) ? Children.Where(c => _adapter.IsViewFromObject(c, obj)) : Enumerable.Empty<Android.Views.View>();

        void Populate()
        {
            if (_adapter == null) return;
            var count = _adapter.Count;
            _adapter.StartUpdate(this);
            foreach (var kv in _items.Where(kv => kv.Key >= count || Math.Abs(kv.Key - _current) > _offscreen).ToList())
            {
                _adapter.DestroyItem(this, kv.Key, kv.Value);
                _items.Remove(kv.Key);
            }
            for (var i = Math.Max(0, _current - _offscreen); i <= Math.Min(count - 1, _current + _offscreen); i++)
                if (!_items.ContainsKey(i)) _items[i] = _adapter.InstantiateItem(this, i);
            if (_items.TryGetValue(_current, out var primary)) _adapter.SetPrimaryItem(this, _current, primary);
            _adapter.FinishUpdate(this);
        }

        void DataSetChanged()
        {
            foreach (var kv in _items.ToList())
            {
                var pos = _adapter.GetItemPosition(kv.Value);
                if (pos == PagerAdapter.PositionNone)
                {
                    _adapter.StartUpdate(this);
                    _adapter.DestroyItem(this, kv.Key, kv.Value);
                    _adapter.FinishUpdate(this);
                    _items.Remove(kv.Key);
                }
            }
            if (_current >= _adapter.Count) _current = Math.Max(0, _adapter.Count - 1);
            Populate();
        }

        sealed class Observer : Android.Database.DataSetObserver
        {
            readonly ViewPager _pager;
            public Observer(ViewPager pager) { _pager = pager; }
            public override void OnChanged() => _pager.DataSetChanged();
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
        {
            public virtual void OnPageScrollStateChanged(int state) { }
            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
            public virtual void OnPageSelected(int position) { }
        }

        public class PageSelectedEventArgs : EventArgs { public PageSelectedEventArgs(int position) { Position = position; } public int Position { get; } }
    }
}

namespace Java.Lang
{
}
