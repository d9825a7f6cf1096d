/*
 * Gives separator entries of the More list their own view holder type. It keeps no view references
 * and creates no bindings, so a separator's look comes only from the layout it is inflated from.
 */
using System;
using Android.Runtime;
using Android.Views;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using Assistant.Droid.Bindings;
using Assistant.ViewModel.More.Items;
using Assistant.ViewModel.More;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.More
{
    public class SeparatorItemViewHolder : BindableViewHolder<SeparatorItemViewModel>
    {
        public SeparatorItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        { }

        public SeparatorItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        { }

        /// <summary>
        /// Left empty because nothing in a separator row changes with its view model.
        /// </summary>
        protected override void InitView(View itemView)
        {
            
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableViewHolder<SeparatorItemViewModel>, SeparatorItemViewModel> itemSet)
        { }
    }
}
