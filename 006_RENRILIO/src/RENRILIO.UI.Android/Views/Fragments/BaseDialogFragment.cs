/*
 * Base dialog fragment that inflates its layout with binding support, gives derived classes a hook
 * to find views, and then applies its bindings as one set. It mirrors the view model's
 * connectivity flags into its own properties through bindings. Overridable hooks are called only
 * when one of those flags actually changes. The order in OnCreateView is fixed: inflate, then
 * InitView, then bindings.
 */
using System;
using System.Linq.Expressions;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using RENRILIO.ViewModel;

namespace RENRILIO.UI.Platforms.Droid.Views.Fragments
{
    public abstract class BaseDialogFragment<TViewModel> : MvxDialogFragment<TViewModel> where TViewModel : PageViewModel
    {
        /// <summary>
        /// Set only by the layout-id constructor; the native-handle constructor leaves it at zero.
        /// </summary>
        private readonly int layoutId;
        private bool isPoorInternetConnection;
        /// <summary>
        /// Starts as true, so a first bound value of true raises no hook, while a first value of
        /// false does.
        /// </summary>
        private bool isInternetConnected = true;

        /// <summary>
        /// A view instance is used in the derived classes to find the views.
        /// </summary>
        protected View View { get; private set; }


        public override int Theme { get { return 16974380; } }

        /// <summary>
        /// Is internet connected property.
        /// </summary>
        public bool IsInternetConnected
        {
            get => isInternetConnected;
            set
            {
                // Assigning the current value again is ignored, so OnInternetConnectionChanged
                // sees only transitions.
                if (IsInternetConnected != value)
                {
                    isInternetConnected = value;
                    OnInternetConnectionChanged(isInternetConnected);
                }
            }
        }

        /// <summary>
        /// Is device connected to poor internet property.
        /// </summary>
        public bool IsPoorInternetConnection
        {
            get => isPoorInternetConnection;
            set
            {
                // Same change-only rule as IsInternetConnected; the field starts as false, so only
                // a first value of true reaches the hook.
                if (isPoorInternetConnection != value)
                {
                    isPoorInternetConnection = value;
                    OnPoorInternetConnectionChanged(isPoorInternetConnection);
                }
            }
        }

        /// <summary>
        /// BaseDialogFragment constructor.
        /// </summary>
        /// <param name="layoutId">The id of layout resource.</param>
        protected BaseDialogFragment(int layoutId)
        {
            this.layoutId = layoutId;
        }

        /// <summary>
        /// BaseDialogFragment constructor for native implementation.
        /// </summary>
        protected BaseDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflated without a parent and kept in View for InitView and derived code.
            View = this.BindingInflate(layoutId, null);

            // InitView runs before the binding set is built, so derived setup happens before any
            // bound value is pushed.
            InitView();
            CreateFragmentBindingSet();

            return View;
        }

        /// <summary>
        /// Overrides should call this base method to keep the connectivity bindings that feed
        /// IsInternetConnected and IsPoorInternetConnection.
        /// </summary>
        protected virtual void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> bindingSet)
        {
            bindingSet.Bind(this)
                      .For(v => v.IsInternetConnected)
                      .To(vm => vm.IsInternetConnected);

            bindingSet.Bind(this)
                      .For(v => v.IsPoorInternetConnection)
                      .To(vm => vm.IsPoorInternetConnection);
        }
        
        /// <summary>
        /// InitView.
        /// </summary>
        protected virtual void InitView()
        {
        }

        protected virtual void OnInternetConnectionChanged(bool isConnected)
        {
        }

        protected virtual void OnPoorInternetConnectionChanged(bool isPoorInternetConnection)
        {
        }

        private void CreateFragmentBindingSet()
        {
            // If the binding set is not of the expected fluent type, no bindings are created.
            // Disposing the set at the end of the using block is what applies the bindings in
            // MvvmCross.
            if (!(CreateBindingSet() is MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> bindingSet))
                return;

            using (bindingSet)
            {
                CreateBindings(bindingSet);
            }
        }
    }
}
