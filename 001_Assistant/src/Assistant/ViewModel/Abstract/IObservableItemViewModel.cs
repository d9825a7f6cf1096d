/*
 * Adds an action title to what IRemovableItemViewModel requires.
 */
namespace Assistant.ViewModel.Abstract;

public interface IObservableItemViewModel : IRemovableItemViewModel
{
    string ActionTitle { get; }
}
