/*
 * Base view holder for rows whose item view model is selectable: it binds the row view's Selected
 * state to the item's IsSelected, so drawables on the row that depend on the selected state can
 * show it.
 */
using Android.Runtime;
using Android.Views;
using Assistant.ViewModel.Abstract;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public abstract class SelectableBindableViewHolder<TItemViewModel> : BindableViewHolder<TItemViewModel>
            where TItemViewModel : ISelectableItemViewModel
    {
        protected SelectableBindableViewHolder(IntPtr handle, JniHandleOwnership ownership) 
            : base(handle, ownership)
        {
        }

        protected SelectableBindableViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TItemViewModel>, TItemViewModel> itemSet)
        {
            // Binds the root ItemView rather than a child, so the whole row's selected state
            // follows the view model.
            itemSet.Bind(ItemView)
                    .For(v => v.Selected)
                    .To(vm => vm.IsSelected);
        }
    }
}
