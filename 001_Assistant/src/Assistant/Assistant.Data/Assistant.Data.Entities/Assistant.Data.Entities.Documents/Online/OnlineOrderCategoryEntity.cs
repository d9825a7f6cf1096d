/*
 * Pairs an online order category with a count, both fixed at construction.
 */
using Assistant.Data.Enums.OnlineDocuments;

namespace Assistant.Data.Entities.Documents.Online;

public class OnlineOrderCategoryEntity(OnlineOrderCategory category, int count)
{
    public OnlineOrderCategory Category { get; } = category;

    public int Count { get; } = count;
}
