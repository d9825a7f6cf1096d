/*
 * Cart contract: loads cart products, adds a product with nds data and a count (default one), and
 * clears.
 */
using Assistant.Data.Entities;
using Assistant.Facades.Removable;

namespace Assistant.Facades;

public interface ICartSyncFacade : IRemovableItemsFacade
{
    Task LoadMutableProductsFromCartAsync();

    Task AddProductToCartAsync(IProductEntity productEntity, long ndsTypeId, decimal ndsValue, bool isForRequest, int count = 1);

    void Clear();
}
