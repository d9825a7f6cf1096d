/*
 * Requires a read-only numeric id and a delete title string.
 */
namespace Assistant.ViewModel.Abstract;

public interface IRemovableItemViewModel
{
    long Id { get; }

    string DeleteTitle { get; }
}
