/*
 * Pairs a confirmation title with an asynchronous delete-all operation.
 */
using System.Threading.Tasks;

namespace Assistant.ViewModel.Abstract;

public interface IRemoveAllItemsViewModel
{
    string RemoveAllConfirmationTitle { get; }

    Task DeleteAllItemsAsync();
}
