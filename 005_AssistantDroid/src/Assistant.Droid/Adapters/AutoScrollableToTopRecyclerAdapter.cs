/*
 * Adds to the swipeable single-selection adapter so that whenever items are added to the bound
 * collection, the attached RecyclerView smoothly scrolls back to position 0. The RecyclerView
 * reference is stored when the adapter is attached, and the collection-change handler uses it
 * later.
 */
using System;
using System.Collections.Specialized;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using Assistant.ViewModel.Abstract;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.Adapters
{
    public class AutoScrollableToTopRecyclerAdapter<TItem> : SwipeableActionSingleSelectionAdapter<TItem>
        where TItem : IObservableItemViewModel
    {
        private RecyclerView recyclerView;
        
        public AutoScrollableToTopRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {
        }

        public AutoScrollableToTopRecyclerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
            this.recyclerView = recyclerView;
        }

        protected override void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsSourceCollectionChanged(sender, e);
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // The base handler has already updated the list at this point. This call needs
                    // OnAttachedToRecyclerView to have run first, because that is the only place
                    // the field is set. Other actions such as Remove, Replace or Reset leave the
                    // scroll position alone.
                    recyclerView.SmoothScrollToPosition(0);
                    return;
            }
        }
    }
}
