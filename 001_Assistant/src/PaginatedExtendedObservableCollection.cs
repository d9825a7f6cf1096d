/*
 * Adds paging state (total count, page index and a next-page flag) to an observable collection,
 * and resets that state whenever the items are cleared.
 */
using MvvmCross.Commands;

namespace Assistant.Collections;

public class PaginatedExtendedObservableCollection<T> : SafeObservableCollection<T>
{
    public int? TotalCount { get; set; }
    public int CurrentPageIndex { get; set; }
    public bool HasNextPage { get; set; }

    protected override void ClearItems()
    {
        base.ClearItems();
        TotalCount = null;
        // After a clear, -1 means no page index is set.
        CurrentPageIndex = -1;
        HasNextPage = false;
    }
}
