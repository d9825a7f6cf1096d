/*
 * Swipeable list adapter that allows a row to be removed only when three things hold: the view
 * model supports deletion, its delete command accepts that position, and the row is not a
 * scan-history item still searching for its product.
 */
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Scan.Items;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.Adapters
{
    public class SwipeableSearchableItemRecyclerAdapter<TItem> : AutoScrollableToTopRecyclerAdapter<TItem> where TItem : IObservableItemViewModel
    {
        public SwipeableSearchableItemRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext) { }

        public override bool CanRemoveItemAt(int position)
        {
            if (DataBindingContext?.DataContext is ISupportDeleteItem<TItem> dataBindingContext)
            {
                bool isSearching = IsSearchInProgress(position);
                return dataBindingContext.DeleteItemCommand.CanExecute(position) && !isSearching;
            }
            return false;
        }

        /// <summary>
        /// Only LoadingScanHistoryItemViewModel rows can be in progress; any other item type counts
        /// as not searching.
        /// </summary>
        private bool IsSearchInProgress(int position)
        {
            if (GetItem(position) is LoadingScanHistoryItemViewModel item)
                return item.IsProductSearchInProgress;

            return false;
        }
    }
}
