/*
 * Holds what is needed to undo the deletion of a removable item: its former position, the item
 * itself, its delete title and the token source tied to the pending delete. RestoreDefaultValues
 * clears everything except the get-only ItemTitle.
 */
using System.Threading;
using Assistant.ViewModel.Abstract;

namespace Assistant.InteractionRequests
{
    public class DeletedItemRequest<TItemViewModel>
        where TItemViewModel : IRemovableItemViewModel
    {
        #region == Fields ==

        private int? deletedItemPosition;
        private IRemovableItemViewModel deletedItem;

        #endregion

        #region == Properties ==

        public string ItemTitle { get; }

        public int? ItemPosition => deletedItemPosition;

        public IRemovableItemViewModel DeletedItem => deletedItem;

        public CancellationTokenSource DeleteCancellationTokenSource { get; private set; }
        #endregion

        #region == Constructors ==

        public DeletedItemRequest(
            int deletedItemPosition,
            TItemViewModel deletedItem,
            CancellationTokenSource deleteCancellationTokenSource)
        {
            this.deletedItemPosition = deletedItemPosition;
            this.deletedItem = deletedItem;
            ItemTitle = deletedItem.DeleteTitle;
            DeleteCancellationTokenSource = deleteCancellationTokenSource;
        }

        #endregion

        #region == Public methods ==

        /// <summary>
        /// After this reset ItemPosition is null, because the field is int?. The token source is
        /// only dereferenced here, not cancelled or disposed.
        /// </summary>
        public void RestoreDefaultValues()
        {
            deletedItemPosition = default;
            deletedItem = default;
            DeleteCancellationTokenSource = default;
        }

        #endregion
    }
}
