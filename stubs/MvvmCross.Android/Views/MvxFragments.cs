// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.Views, .Views.Fragments) and DroidX Material
// (MvvmCross.DroidX.Material): fragment, dialog fragment and bottom sheet base classes. A fragment gets the view model of
// the request it was shown for (kept in its arguments), inflates through its binding context (BindingInflate) and runs
// the view model lifecycle from the fragment lifecycle.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomSheet;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views.Base;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>A fragment showing a view model through a binding context.</summary>
    public interface IMvxFragmentView : IMvxView, IMvxBindingContextOwner
    {
        object? DataContext { get; set; }

        string? UniqueImmutableCacheTag { get; }
    }

    public interface IMvxFragmentView<TViewModel> : IMvxFragmentView, IMvxView<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
    }

    public static class MvxFragmentExtensions
    {
        /// <summary>The name a fragment type is known by (its default tag).</summary>
        public static string FragmentJavaName(Type fragmentType) => fragmentType.FullName ?? fragmentType.Name;

        /// <summary>Puts the request into the fragment's arguments, so the fragment finds its view model when created.</summary>
        public static void SetViewModelRequest(this Fragment fragment, MvxViewModelRequest request)
        {
            var arguments = fragment.Arguments ?? new Bundle();
            // In this stub the arguments hold only a key into a static in-memory table filled by a
            // running counter, unlike MvvmCross, whose presenter serializes the request itself
            // into the fragment's bundle. So after the process is recreated the key finds nothing,
            // and OnCreate falls back to a new view model of the type the fragment shows.
            arguments.PutString(MvxViewModelRequestCache.ExtraKey, MvxViewModelRequestCache.Store(request));
            fragment.Arguments = arguments;
            if (request is MvxViewModelInstanceRequest { ViewModelInstance: { } instance } && fragment is IMvxFragmentView view)
                view.ViewModel = instance;
        }

        /// <summary>The request the fragment was shown for, if any.</summary>
        public static MvxViewModelRequest? GetViewModelRequest(this Fragment fragment) => MvxViewModelRequestCache.Find(fragment.Arguments);

        internal static void OnCreate(IMvxFragmentView view, Fragment fragment, Bundle? savedInstanceState)
        {
            if (view.ViewModel == null
                && MvxViewModelRequestCache.LoadViewModel(fragment.GetViewModelRequest(), fragment.GetType(), savedInstanceState) is { } viewModel)
                view.ViewModel = viewModel;
            view.ViewModel?.ViewCreated();
        }

        /// <summary>Gives the fragment's binding context the inflater and context of the fragment.</summary>
        internal static void EnsureBindingContextIsSet(IMvxFragmentView view, Fragment fragment, LayoutInflater inflater)
        {
            if (view.BindingContext is MvxAndroidBindingContext androidContext)
            {
                androidContext.Context = fragment.Activity ?? fragment.Context;
                androidContext.LayoutInflaterHolder = new MvxSimpleLayoutInflaterHolder(inflater);
            }
            else if (view.BindingContext == null)
            {
                view.BindingContext = new MvxAndroidBindingContext(fragment.Activity ?? fragment.Context, new MvxSimpleLayoutInflaterHolder(inflater), view.DataContext);
            }
        }

        /// <summary>Ends the view model with the fragment; a fragment gone for good drops the request it was shown for.</summary>
        internal static void OnDestroy(IMvxFragmentView view, Fragment fragment)
        {
            var finishing = fragment.IsRemoving || fragment.Activity == null || fragment.Activity.IsFinishing;
            view.ViewModel?.ViewDestroy(finishing);
            if (finishing)
                MvxViewModelRequestCache.Forget(fragment.Arguments?.GetString(MvxViewModelRequestCache.ExtraKey));
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    public class MvxFragment : Fragment, IMvxFragmentView
    {
        private IMvxViewModel? viewModel;

        public MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null, null);
        }

        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(null, null);
        }

        public IMvxBindingContext BindingContext { get; set; }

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

        /// <summary>
        /// Not virtual in this stub, unlike MvvmCross's fragment, where a subclass can override
        /// UniqueImmutableCacheTag.
        /// </summary>
        public string? UniqueImmutableCacheTag => Tag;

        protected virtual void OnViewModelSet()
        {
        }

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            MvxFragmentExtensions.OnCreate(this, this, savedInstanceState);
        }

        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            MvxFragmentExtensions.EnsureBindingContextIsSet(this, this, inflater);
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        public override void OnDestroy()
        {
            MvxFragmentExtensions.OnDestroy(this, this);
            base.OnDestroy();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BindingContext?.ClearAllBindings();
            base.Dispose(disposing);
        }
    }

    public class MvxFragment<TViewModel> : MvxFragment, IMvxFragmentView<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        public MvxFragment()
        {
        }

        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel!;
            set => base.ViewModel = value;
        }

        public MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> CreateBindingSet()
            => this.CreateBindingSet<IMvxFragmentView<TViewModel>, TViewModel>();
    }

    public class MvxDialogFragment : DialogFragment, IMvxFragmentView
    {
        private IMvxViewModel? viewModel;

        public MvxDialogFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null, null);
        }

        protected MvxDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(null, null);
        }

        public IMvxBindingContext BindingContext { get; set; }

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

        public string? UniqueImmutableCacheTag => Tag;

        protected virtual void OnViewModelSet()
        {
        }

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            MvxFragmentExtensions.OnCreate(this, this, savedInstanceState);
        }

        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            MvxFragmentExtensions.EnsureBindingContextIsSet(this, this, inflater);
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        public override void OnDestroy()
        {
            MvxFragmentExtensions.OnDestroy(this, this);
            base.OnDestroy();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BindingContext?.ClearAllBindings();
            base.Dispose(disposing);
        }
    }

    public class MvxDialogFragment<TViewModel> : MvxDialogFragment, IMvxFragmentView<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        public MvxDialogFragment()
        {
        }

        protected MvxDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel!;
            set => base.ViewModel = value;
        }

        public MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> CreateBindingSet()
            => this.CreateBindingSet<IMvxFragmentView<TViewModel>, TViewModel>();
    }
}

namespace MvvmCross.DroidX.Material
{
    using MvvmCross.Platforms.Android.Views;

    public class MvxBottomSheetDialogFragment : BottomSheetDialogFragment, IMvxFragmentView
    {
        private IMvxViewModel? viewModel;

        public MvxBottomSheetDialogFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null, null);
        }

        protected MvxBottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(null, null);
        }

        public IMvxBindingContext BindingContext { get; set; }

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

        public string? UniqueImmutableCacheTag => Tag;

        protected virtual void OnViewModelSet()
        {
        }

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            MvxFragmentExtensions.OnCreate(this, this, savedInstanceState);
        }

        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            MvxFragmentExtensions.EnsureBindingContextIsSet(this, this, inflater);
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        public override void OnDestroy()
        {
            MvxFragmentExtensions.OnDestroy(this, this);
            base.OnDestroy();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BindingContext?.ClearAllBindings();
            base.Dispose(disposing);
        }
    }

    public class MvxBottomSheetDialogFragment<TViewModel> : MvxBottomSheetDialogFragment, IMvxFragmentView<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        public MvxBottomSheetDialogFragment()
        {
        }

        protected MvxBottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel!;
            set => base.ViewModel = value;
        }

        public MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> CreateBindingSet()
            => this.CreateBindingSet<IMvxFragmentView<TViewModel>, TViewModel>();
    }
}
