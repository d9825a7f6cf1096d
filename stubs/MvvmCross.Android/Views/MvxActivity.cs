// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.Views, .Views.Base): the activity base classes.
// An activity shown for a view model request gets its view model (the request's instance, or one created by the
// IMvxViewModelLoader), inflates its layout through the binding context, and runs the view model lifecycle from the
// activity lifecycle; MvxStartActivity runs the app start once the setup is initialized.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views.Base;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>An Android view (activity) showing a view model through a binding context.</summary>
    public interface IMvxAndroidView : IMvxView, IMvxBindingContextOwner, IMvxLayoutInflaterHolder
    {
        object? DataContext { get; set; }
    }

    public interface IMvxAndroidView<TViewModel> : IMvxAndroidView, IMvxView<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
    }

    public abstract class MvxActivity : AppCompatActivity, IMvxAndroidView
    {
        private IMvxViewModel? viewModel;

        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        /// <summary>The activity's Android binding context (layouts inflated through it bind their MvvmCross views).</summary>
        public IMvxAndroidBindingContext BindingContext { get; set; }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get => BindingContext;
            set => BindingContext = value as IMvxAndroidBindingContext
                                    ?? throw new ArgumentException("An activity needs an Android binding context", nameof(value));
        }

        public object? DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel? ViewModel
        {
            get => viewModel;
            set
            {
                viewModel = value;
                DataContext = value;
                OnViewModelSet();
            }
        }

        /// <summary>Whether the activity loads a view model for its request when created.</summary>
        protected virtual bool LoadsViewModel => true;

        protected virtual void OnViewModelSet()
        {
        }

        /// <summary>Inflates the layout through the binding context (custom views get it while they are created).</summary>
        public override void SetContentView(int layoutResId)
        {
            var view = this.BindingInflate(layoutResId, null);
            SetContentView(view);
        }

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            base.OnCreate(savedInstanceState);
            if (LoadsViewModel && ViewModel == null)
                ViewModel = LoadViewModel(savedInstanceState);
            ViewModel?.ViewCreated();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            if (!LoadsViewModel || MvxViewModelRequestCache.Find(intent) is not { } request)
                return;
            Intent = intent;
            var previous = ViewModel;
            ViewModel = MvxViewModelRequestCache.LoadViewModel(request, GetType(), null);
            if (ReferenceEquals(previous, ViewModel))
                return;
            previous?.ViewDestroy();
            ViewModel?.ViewCreated();
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            if (IsFinishing)
                MvxViewModelRequestCache.Forget(Intent?.GetStringExtra(MvxViewModelRequestCache.ExtraKey));
            base.OnDestroy();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BindingContext?.ClearAllBindings();
            base.Dispose(disposing);
        }

        /// <summary>The view model of the request this activity was started for; without one (started by the system),
        /// a new view model of the type this activity shows.</summary>
        protected virtual IMvxViewModel? LoadViewModel(Bundle? savedInstanceState)
            => MvxViewModelRequestCache.LoadViewModel(MvxViewModelRequestCache.Find(Intent), GetType(), savedInstanceState);
    }

    public abstract class MvxActivity<TViewModel> : MvxActivity, IMvxAndroidView<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        protected MvxActivity()
        {
        }

        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel!;
            set => base.ViewModel = value;
        }

        public MvxFluentBindingDescriptionSet<IMvxAndroidView<TViewModel>, TViewModel> CreateBindingSet()
            => this.CreateBindingSet<IMvxAndroidView<TViewModel>, TViewModel>();
    }

    /// <summary>The launcher activity: shows its layout and, once the setup is initialized, runs the app start
    /// (<see cref="IMvxAppStart"/>) with <see cref="GetAppStartHint"/>.</summary>
    public abstract class MvxStartActivity : MvxActivity
    {
        private readonly int resourceId;

        protected MvxStartActivity(int resourceId)
        {
            this.resourceId = resourceId;
        }

        protected MvxStartActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected override bool LoadsViewModel => false;

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (resourceId != 0)
                SetContentView(resourceId);
        }

        protected override void OnResume()
        {
            base.OnResume();
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            _ = RunAppStartAsync();
        }

        protected virtual object? GetAppStartHint(object? hint = null) => hint;

        private async Task RunAppStartAsync()
        {
            try
            {
                if (!Mvx.IoCProvider.TryResolve<IMvxAppStart>(out var appStart) || appStart == null || appStart.IsStarted)
                    return;
                await appStart.StartAsync(GetAppStartHint()).ConfigureAwait(true);
            }
            catch (Exception exception)
            {
                MvxTrace.Error("App start failed: {0}", exception);
            }
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.Base
{
    /// <summary>Keeps the view model requests handed to activities (by intent extra) and fragments (by argument), so the
    /// view gets the request, and with it the view model instance, it was shown for.</summary>
    public static class MvxViewModelRequestCache
    {
        public const string ExtraKey = "MvxLaunchData";

        private static readonly Dictionary<string, MvxViewModelRequest> Requests = new();
        private static int next;

        public static string Store(MvxViewModelRequest request)
        {
            lock (Requests)
            {
                var key = "request" + (++next).ToString(System.Globalization.CultureInfo.InvariantCulture);
                Requests[key] = request;
                return key;
            }
        }

        public static MvxViewModelRequest? Find(string? key)
        {
            if (key == null)
                return null;
            lock (Requests)
                return Requests.TryGetValue(key, out var request) ? request : null;
        }

        public static MvxViewModelRequest? Find(Intent? intent) => Find(intent?.GetStringExtra(ExtraKey));

        public static MvxViewModelRequest? Find(Bundle? arguments) => Find(arguments?.GetString(ExtraKey));

        /// <summary>The view model of a view (activity or fragment) for its request: the request's own instance, else one
        /// loaded by the IMvxViewModelLoader; without a request, a new view model of the type the view shows (none when
        /// it shows none).</summary>
        internal static IMvxViewModel? LoadViewModel(MvxViewModelRequest? request, Type viewType, Bundle? savedInstanceState)
        {
            if (request is MvxViewModelInstanceRequest { ViewModelInstance: { } instance })
                return instance;

            if (request == null)
            {
                var viewModelType = Mvx.IoCProvider.Resolve<IMvxViewModelTypeFinder>().FindTypeOrNull(viewType);
                if (viewModelType == null || viewModelType == typeof(MvxNullViewModel))
                    return null;
                request = new MvxViewModelRequest(viewModelType);
            }

            return Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, ToMvxBundle(savedInstanceState));
        }

        /// <summary>Drops the request of a view that is gone for good.</summary>
        public static void Forget(string? key)
        {
            if (key == null)
                return;
            lock (Requests)
                Requests.Remove(key);
        }

        /// <summary>The string values of a saved Android state, as an MvvmCross bundle.</summary>
        public static IMvxBundle? ToMvxBundle(Bundle? state)
        {
            if (state == null || state.IsEmpty)
                return null;
            var data = new Dictionary<string, string>();
            foreach (var key in state.KeySet())
            {
                if (state.GetString(key) is { } value)
                    data[key] = value;
            }
            return new MvxBundle(data);
        }
    }
}
