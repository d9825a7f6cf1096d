/*
 * Exposes a delete command that takes an int, a parameterless undo command, and an interaction
 * carrying DeletedItemRequest for the item type.
 */
using Assistant.InteractionRequests;
using RENRILIO.Commands;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract;

public interface ISupportDeleteItem<TItem> where TItem: IRemovableItemViewModel
{
    ISafeCommand<int> DeleteItemCommand { get; }

    ISafeCommand UndoDeleteCommand { get; }

    IMvxInteraction<DeletedItemRequest<TItem>> ItemDeletedInteraction { get; }
}
