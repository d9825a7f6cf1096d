/*
 * Exposes an async command that takes an int, an interaction carrying ActionableItemRequest for
 * the item type, and a read-only selection mode flag.
 */
using Assistant.InteractionRequests;
using RENRILIO.Commands;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract;

public interface ISupportActionOnObservableItem<TItem> where TItem : IObservableItemViewModel
{
    ISafeAsyncCommand<int> ActionOnItemCommand { get; }

    IMvxInteraction<ActionableItemRequest<TItem>> ActionableItemInteraction { get; }

    bool IsSelectionMode { get; }
}
