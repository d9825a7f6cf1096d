/*
 * Product operations over mutable products: validation against a preferred validation type,
 * returning result lists keyed by long ids, scanning or getting a product by code, changing a
 * product's quantity, and a synchronous update of a product's properties in the repository.
 */
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.ViewModel.Product.Validation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Assistant.Facades
{
    public interface IProductsFacade
    {
        Task<IDictionary<long, IList<ProductValidationResultEntity>>> ValidateProductsAsync(
            IEnumerable<IMutableProductEntity> mutableProductEntities,
            ValidationType preferredValidationTypes);

        Task<HistoryProductEntity> ScanProductAsync(string productCode);

        Task<HistoryProductEntity> GetProductAsync(string productCode);

        Task ChangeProductQuantityAsync(IMutableProductEntity mutableProductEntity, decimal quantity);

        void UpdateProductPropertiesInRepository(ProductEntity productEntity);
    }
}
