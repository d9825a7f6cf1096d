/*
 * Represents one online-order category as a selectable item, whose name is the enum's description
 * and whose count raises a change notification when set.
 */
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Extensions;

namespace Assistant.ViewModel.OnlineOrders.Items;

public class OnlineOrderCategoryItemViewModel : SelectableItemViewModel<OnlineOrderCategory>
{
    private int _count;

    public OnlineOrderCategoryItemViewModel(OnlineOrderCategoryEntity entity, bool isSelected) : base(entity.Category,
        isSelected)
    {
        Entity = entity;
        Value = entity.Category;
        // Count starts from the entity's value but is kept apart afterwards; setting it does not
        // write back to Entity.
        Count = entity.Count;
    }

    public OnlineOrderCategoryEntity Entity { get; }

    public string Name => Value.GetDescription();

    public int Count
    {
        get => _count;
        set => SetProperty(ref _count, value);
    }

    public override string ToString()
    {
        return Value.GetDescription();
    }
}
