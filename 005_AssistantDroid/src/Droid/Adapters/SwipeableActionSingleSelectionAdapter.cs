/*
 * Adds a per-item action to the swipeable delete adapter. Both swipe deletion and the action are
 * blocked while the bound view model reports selection mode. The view model is found by casting
 * the binding context's DataContext to ISupportActionOnObservableItem. When that cast fails,
 * deletion falls back to the base check and the action is unavailable.
 */
using System;
using System.Windows.Input;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using Assistant.ViewModel.Abstract;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.Adapters
{
    public class SwipeableActionSingleSelectionAdapter<TItem> : SwipeableSingleSelectionRecyclerAdapter<TItem>
        where TItem : IObservableItemViewModel
    {
        public SwipeableActionSingleSelectionAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        public SwipeableActionSingleSelectionAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        /// <summary>
        /// Selection mode vetoes removal first; otherwise the base class's delete-command check
        /// decides.
        /// </summary>
        public override bool CanRemoveItemAt(int position)
        {
            if ((DataBindingContext?.DataContext as ISupportActionOnObservableItem<TItem>)?.IsSelectionMode == true)
                return false;

            return base.CanRemoveItemAt(position);
        }

        public bool CanPerformItemActionAt(int position)
        {
            ISupportActionOnObservableItem<TItem> dataBindingContext =
                DataBindingContext?.DataContext as ISupportActionOnObservableItem<TItem>;

            if (dataBindingContext == null)
                return false;

            if (dataBindingContext.IsSelectionMode)
                return false;

            return dataBindingContext.ActionOnItemCommand.CanExecute(position);
        }

        /// <summary>
        /// Runs the action command with the adapter position as its parameter, then rebinds that
        /// row so it reflects any change the command made. It does not check CanPerformItemActionAt
        /// itself.
        /// </summary>
        public void PerformItemActionAt(int position)
        {
            ISupportActionOnObservableItem<TItem> dataBindingContext =
                DataBindingContext?.DataContext as ISupportActionOnObservableItem<TItem>;

            if (dataBindingContext == null)
                return;

            ((ICommand) dataBindingContext.ActionOnItemCommand).Execute(position);
            NotifyItemChanged(position);
        }
    }
}
