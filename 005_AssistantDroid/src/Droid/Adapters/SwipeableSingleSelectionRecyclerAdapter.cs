/*
 * Base adapter for swipe-to-delete with undo. CanRemoveItemAt, RemoveItemAt and UndoDeleteItemAt
 * forward to the delete and undo commands of the bound view model when it implements
 * ISupportDeleteItem. Otherwise removal is refused and the other calls do nothing.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Assistant.ViewModel.Abstract;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using Android.Runtime;

namespace Assistant.Droid.Adapters
{
    public class SwipeableSingleSelectionRecyclerAdapter<TItem> : EndlessRecyclerViewBindableAdapter where TItem : IRemovableItemViewModel
    {
        protected readonly IMvxAndroidBindingContext DataBindingContext;

        public SwipeableSingleSelectionRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
            DataBindingContext = bindingContext;
        }

        /// <summary>
        /// This constructor leaves DataBindingContext null, so an adapter created through it
        /// refuses removal and ignores delete and undo calls.
        /// </summary>
        public SwipeableSingleSelectionRecyclerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        public virtual bool CanRemoveItemAt(int position)
        {
            ISupportDeleteItem<TItem> dataBindingContext = DataBindingContext?.DataContext as ISupportDeleteItem<TItem>;

            if (dataBindingContext == null)
                return false;

            return dataBindingContext.DeleteItemCommand.CanExecute(position);
        }

        public void RemoveItemAt(int position)
        {
            ISupportDeleteItem<TItem> dataBindingContext = DataBindingContext?.DataContext as ISupportDeleteItem<TItem>;

            if (dataBindingContext == null)
                return;

            // The view model's collection changes first. The row is then animated out, and rows
            // from the position onward are rebound so their positions refresh. count is one less
            // than ItemCount, or zero when the list is empty.
            dataBindingContext.DeleteItemCommand.Execute(position);

            NotifyItemRemoved(position);
            int count = ItemCount > 0 ? ItemCount - 1 : 0;
            NotifyItemRangeChanged(position, count);
        }

        public void UndoDeleteItemAt(int position)
        {
            ISupportDeleteItem<TItem> dataBindingContext = DataBindingContext?.DataContext as ISupportDeleteItem<TItem>;

            if (dataBindingContext == null)
                return;

            dataBindingContext.UndoDeleteCommand.Execute();
        }
    }
}
