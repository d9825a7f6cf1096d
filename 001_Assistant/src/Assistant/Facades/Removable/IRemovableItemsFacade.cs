/*
 * Removal contract: remove everything, or one item by id with a cancellation token and an
 * onItemRemoved callback.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Assistant.Facades.Removable
{
    public interface IRemovableItemsFacade
    {
        Task RemoveAllItemsAsync();

        Task RemoveItemAsync(long id, CancellationToken cancellationToken, Action onItemRemoved);
    }
}
