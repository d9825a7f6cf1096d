/*
 * Pairs an observable item view model with its action title, which is read once in the
 * constructor. RestoreDefaultValues later drops the item reference but leaves ItemTitle unchanged.
 */
using Assistant.ViewModel.Abstract;

namespace Assistant.InteractionRequests
{
    public class ActionableItemRequest<TItemViewModel>
        where TItemViewModel : IObservableItemViewModel
    {
        #region == Properties ==

        public string ItemTitle { get; }

        public IObservableItemViewModel ObservableItemViewModel { get; private set; }

        #endregion

        #region == Constructors ==

        public ActionableItemRequest(TItemViewModel observableItem)
        {
            ObservableItemViewModel = observableItem;
            ItemTitle = observableItem.ActionTitle;
        }

        #endregion

        #region == Public methods ==

        /// <summary>
        /// ItemTitle is get-only, so it survives this reset.
        /// </summary>
        public void RestoreDefaultValues()
        {
            ObservableItemViewModel = default;
        }

        #endregion
    }
}
