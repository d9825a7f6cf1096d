/*
 * Selectable chip with a title and an id; its own ItemSelectedCommand passes a tapped index to
 * SelectChip, which forwards it to an optional external command.
 */
using RENRILIO.Commands;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Abstract.Documents.Filtering.Items;

public class ChipItemViewModel : MvxItemViewModel, ISelectableItemViewModel
{
    private readonly ISafeCommand<int> _itemSelectedCommand;

    public ChipItemViewModel(string title, long id = 0, ISafeCommand<int> itemSelectedCommand = default, bool isSelected = false)
    {
        Id = id;
        Title = title;
        _itemSelectedCommand = itemSelectedCommand;

        // The command is wrapped so that subclasses can change what a tap does by overriding
        // SelectChip.
        ItemSelectedCommand = new SafeCommand<int>(SelectChip);
        IsSelected = isSelected;
    }

    public long Id { get; set; }

    public string Title { get; }

    /// <summary>
    /// Plain auto-property: changing it raises no change notification.
    /// </summary>
    public bool IsSelected { get; set; }

    public ISafeCommand<int> ItemSelectedCommand { get; }

    protected virtual void SelectChip(int index)
    {
        // Without an external command the tap is ignored.
        _itemSelectedCommand?.Execute(index);
    }
}
