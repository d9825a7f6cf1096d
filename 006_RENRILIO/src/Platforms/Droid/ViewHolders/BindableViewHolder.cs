/*
 * Base for RecyclerView view holders that find their subviews and declare fluent bindings to a
 * single item view model type. The main constructor calls InitView, then passes a new binding set
 * to CreateBindingSet. The set applies its bindings when it is disposed at the end of its using
 * scope.
 */
using System;
using Android.Runtime;
using Android.Views;
using RENRILIO.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RENRILIO.UI.Platforms.Droid.ViewHolders
{

    public abstract class BindableViewHolder<TItemViewModel> : MvxRecyclerViewHolder
    {
        protected BindableViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }

        protected BindableViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            // These abstract calls run before any derived constructor body, so fields set there
            // are still unassigned while InitView and CreateBindingSet execute; the handle
            // constructor skips both calls.
            InitView(itemView);
            CreateViewHolderBindingSet();
        }

        protected abstract void InitView(View itemView);

        protected abstract void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TItemViewModel>, TItemViewModel> itemSet);

        private void CreateViewHolderBindingSet()
        {
            using var viewHolderBindingSet = this.CreateBindingSet<BindableViewHolder<TItemViewModel>, TItemViewModel>();
            CreateBindingSet(viewHolderBindingSet);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // Exceptions from the base disposal are passed to Handle instead of escaping
                // Dispose.
                ex.Handle();
            }
        }
    }
}
