/*
 * Declares a single read-write flag for selection.
 */
namespace Assistant.ViewModel.Abstract;

public interface ISelectableItemViewModel
{
    bool IsSelected { get; set; }
}
