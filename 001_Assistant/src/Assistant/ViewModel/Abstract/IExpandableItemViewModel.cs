/*
 * Exposes a settable expanded state plus a property name string.
 */
namespace Assistant.ViewModel.Abstract;

public interface IExpandableItemViewModel
{
    string PropertyName { get; }

    bool IsExpanded { get; set; }
}
