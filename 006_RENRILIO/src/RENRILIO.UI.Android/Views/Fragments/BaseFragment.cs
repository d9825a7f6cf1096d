/*
 * Base fragment that inflates its layout with binding support, runs InitView, and then builds one
 * binding set that derived classes fill through CreateBindings. It also answers back presses
 * through IOnBackPressedHandler and returns false unless overridden.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using RENRILIO.ViewModel;

namespace RENRILIO.UI.Platforms.Droid.Views.Fragments
{
    public abstract class BaseFragment<TViewModel> : MvxFragment<TViewModel>, IOnBackPressedHandler where TViewModel : PageViewModel
    {
        private readonly int fragmentLayoutId;

        /// <summary>
        /// A view instance is used in the derived classes to find the views.
        /// </summary>
        protected View View { get; private set; }
        
        /// <summary>
        /// A direct cast: it throws InvalidCastException if the host activity is not an
        /// MvxActivity, and gives null while the fragment is not attached.
        /// </summary>
        protected MvxActivity ParentActivity => (MvxActivity)Activity;

        /// <summary>
        /// BaseFragment constructor.
        /// </summary>
        /// <param name="fragmentLayoutId">The id of layout resource.</param>
        protected BaseFragment(int fragmentLayoutId)
        {
            this.fragmentLayoutId = fragmentLayoutId;
        }

        public virtual bool OnBackPressed()
        {
            return false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View = this.BindingInflate(fragmentLayoutId, null);
            
            InitView();
            CreateFragmentBindingSet();

            return View;
        }
        
        /// <summary>
        /// InitView.
        /// </summary>
        protected virtual void InitView()
        {
        }

        /// <summary>
        /// Empty here, unlike in the dialog base, so nothing is bound unless a derived class
        /// overrides it.
        /// </summary>
        protected virtual void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> bindingSet)
        {
        }

        private void CreateFragmentBindingSet()
        {
            // An unexpected set type skips binding; disposing the set after CreateBindings applies
            // the descriptions.
            if (!(CreateBindingSet() is MvxFluentBindingDescriptionSet<IMvxFragmentView<TViewModel>, TViewModel> bindingSet))
                return;

            using (bindingSet)
            {
                CreateBindings(bindingSet);
            }
        }
    }
}
