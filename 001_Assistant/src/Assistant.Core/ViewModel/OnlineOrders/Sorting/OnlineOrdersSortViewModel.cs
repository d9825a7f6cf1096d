/*
 * Offers three online-order sort choices and tracks whether the current choice counts as the
 * default Aot one. On each change the base applies the selection first. IsAot is then recomputed
 * and announced, and when it is true the sort order is reset to the default order.
 */
using System.Collections.Generic;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.Sorting;

namespace Assistant.ViewModel.OnlineOrders.Sorting
{
    public class OnlineOrdersSortViewModel : GenericDocumentSortViewModel<OnlineOrderSortBy, OnlineOrdersSortStateViewModel>
    {
        public OnlineOrdersSortViewModel()
        {
            // Items keep this order in the collection: date, document id, then Aot last, all bound
            // to the same change command.
            SortByItems.ReplaceWith(new List<SortByItemViewModel<OnlineOrderSortBy>>()
            {
                new SortByItemViewModel<OnlineOrderSortBy>(Strings.OnlineSortByDate, OnlineOrderSortBy.DocDate, ChangeSortByCommand),
                new SortByItemViewModel<OnlineOrderSortBy>(Strings.OnlineSortByDocId, OnlineOrderSortBy.DocId, ChangeSortByCommand),
                new SortByItemViewModel<OnlineOrderSortBy>(Strings.OnlineSortByDefault, OnlineOrderSortBy.Aot, ChangeSortByCommand)
            });
        }

        public bool IsAot { get; private set; }
        
        protected override void ChangeSortBy(SortByItemViewModel<OnlineOrderSortBy> sortByItemViewModel)
        {
            base.ChangeSortBy(sortByItemViewModel);
            // This has to follow the base call so that SortBy already holds the new pick; None is
            // treated the same as the default.
            IsAot = SortStateViewModel.SortBy == SortStateViewModel.DefaultSortBy || SortStateViewModel.SortBy == OnlineOrderSortBy.None;
            // The auto-property's private setter raises no notification, so the change is
            // announced here by hand.
            RaisePropertyChanged(nameof(IsAot));
            if (IsAot)
            {
                // Under Aot any direction picked earlier is dropped and the order reverts to the
                // default.
                SortStateViewModel.SortOrder = SortStateViewModel.DefaultSortOrder;
            }
        }
    }
}
