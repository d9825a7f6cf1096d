/*
 * Validates in-memory cart products against stock remainders fetched in one batch, handles product
 * scans and quantity changes, and pushes fresh product data into the entries held by the products
 * repository. A scan goes through the products manager, and the returned product is then copied
 * into every matching history and cart entry. Quantity changes are always applied in memory, and
 * persisted through the Realm-backed database context only for products already in the cart. Both
 * the repository update and the database update use the same matching rule: weight goods must
 * match by barcode, and other goods match any non-weight entry with the same product id.
 */
using Assistant.Collections;
using Assistant.Data.Domain;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Enums;
using Assistant.Database.RealmImpl;
using Assistant.Managers;
using Assistant.Repositories;
using Assistant.ViewModel.Product.Validation;
using RENRILIO.Database;
using RENRILIO.Extensions;
using Realms;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading.Tasks;

namespace Assistant.Facades
{
    public class ProductsFacade : IProductsFacade
    {
        private readonly IProductsManager _productsManager;
        private readonly IProductsRepository _productsRepository;
        private readonly IDatabaseContext<SafeRealmAsyncConnection> _databaseContext;

        public ProductsFacade(
            IProductsManager productsManager,
            IProductsRepository productsRepository,
            IDatabaseContext<SafeRealmAsyncConnection> databaseContext)
        {
            _productsManager = productsManager;
            _productsRepository = productsRepository;
            _databaseContext = databaseContext;
        }

        #region IProductsFacade implementation

        /// <summary>
        /// Returns only products that have at least one anomaly, keyed by product id. Each
        /// requested flag in preferredValidationTypes is checked against the remainder whose GoodId
        /// equals the product id.
        /// </summary>
        public async Task<IDictionary<long, IList<ProductValidationResultEntity>>> ValidateProductsAsync(
            IEnumerable<IMutableProductEntity> mutableProductEntities,
            ValidationType preferredValidationTypes)
        {
            // The input is materialized once because it is enumerated twice, once for the ids and
            // once for the validation loop.
            var notValidatedProducts = mutableProductEntities.ToList();

            var productIds = notValidatedProducts.Select(product => product.ProductId).ToList();

            // All remainders are requested in a single call, and each product is then matched to
            // its remainder in memory.
            var productRemainders =
                await _productsManager.GetProductRemaindersAsync(productIds);

            var validatedProducts = new Dictionary<long, IList<ProductValidationResultEntity>>();

            foreach (var notValidatedProduct in notValidatedProducts)
            {
                var anomaliesList = new List<ProductValidationResultEntity>();

                var productRemainder =
                    productRemainders.FirstOrDefault(r => r.GoodId == notValidatedProduct.ProductId);

                // A product with no matching remainder gets no checks, so it never appears in the
                // result.
                if (productRemainder != null)
                {
                    // A null price differs from any remainder price, so it is reported, and its
                    // current value is recorded as zero through the ?? default below.
                    if (preferredValidationTypes.HasFlag(ValidationType.PriceChanged) &&
                        notValidatedProduct.Price != productRemainder.Price)
                    {
                        ProductValidationResultEntity valueRangeError =
                            new(
                                notValidatedProduct.Price ?? default,
                                productRemainder.Price,
                                notValidatedProduct.UnitEntity,
                                notValidatedProduct.GoodType,
                                ValidationType.PriceChanged);

                        anomaliesList.Add(valueRangeError);
                    }

                    if (preferredValidationTypes.HasFlag(ValidationType.OutOfStock))
                    {
                        var productMinQuantityStep = notValidatedProduct.UnitEntity.GetMinQuantityStep();

                        // With a positive step, stock must cover at least one step: a step of 0.5
                        // with a Rest of 0.4 is out of stock. With a step of zero or less, any
                        // Rest above the step counts as in stock, so a step of 0 needs a Rest
                        // greater than 0.
                        var isInStock = productMinQuantityStep > decimal.Zero
                            ? productRemainder.Rest >= productMinQuantityStep
                            : productRemainder.Rest > productMinQuantityStep;

                        // Products marked to ignore rests never produce an OutOfStock anomaly,
                        // even when stock is short.
                        if (!notValidatedProduct.IsRestsIgnored && !isInStock)
                        {
                            ProductValidationResultEntity valueRangeError = new(
                                notValidatedProduct.Quantity,
                                productRemainder.Rest,
                                notValidatedProduct.UnitEntity,
                                notValidatedProduct.GoodType,
                                ValidationType.OutOfStock);

                            anomaliesList.Add(valueRangeError);
                        }
                    }
                    else if (preferredValidationTypes.HasFlag(ValidationType.QuantityChanged)
                             && notValidatedProduct.Quantity > productRemainder.Rest)
                    {
                        // The quantity check runs only when OutOfStock was not requested. For
                        // example, a Quantity of 5 against a Rest of 3 yields a QuantityChanged
                        // anomaly.
                        ProductValidationResultEntity valueRangeError = new(
                            notValidatedProduct.Quantity,
                            productRemainder.Rest,
                            notValidatedProduct.UnitEntity,
                            notValidatedProduct.GoodType,
                            ValidationType.QuantityChanged);

                        anomaliesList.Add(valueRangeError);
                    }

                    // The IsEkd check is independent of the stock checks and only reads the
                    // remainder's flag.
                    if (preferredValidationTypes.HasFlag(ValidationType.IsEkd) && productRemainder.IsEkd)
                    {
                        ProductValidationResultEntity valueRangeError = new(
                            notValidatedProduct.Quantity,
                            productRemainder.Rest,
                            notValidatedProduct.UnitEntity,
                            notValidatedProduct.GoodType,
                            ValidationType.IsEkd);

                        anomaliesList.Add(valueRangeError);
                    }
                }

                if (anomaliesList.IsNotEmpty())
                {
                    // If the same product id appears twice in the input, a later product that has
                    // anomalies overwrites the earlier entry.
                    validatedProducts[notValidatedProduct.ProductId] = anomaliesList;
                }
            }

            return validatedProducts;
        }

        public async Task<HistoryProductEntity> ScanProductAsync(string productCode)
        {
            var productEntity = await _productsManager.ScanProductAsync(productCode);

            // The repository update is started without awaiting it, so the scan result is returned
            // while the related entries may still be updating.
            Task.Run(() => UpdateProductPropertiesInRepository(productEntity.Product));

            return productEntity;
        }

        public async Task<HistoryProductEntity> GetProductAsync(string productCode)
        {
            return await _productsManager.GetProductAsync(productCode);
        }

        public async Task ChangeProductQuantityAsync(IMutableProductEntity mutableProductEntity, decimal quantity)
        {
            // The new quantity is applied in memory regardless of cart state. Only products
            // already in the cart are written to the database.
            mutableProductEntity.SetQuantity(quantity);

            if (mutableProductEntity.IsInCart)
            {
                await UpdateProductInDbAsync(mutableProductEntity).ConfigureAwait(false);
            }
        }

        public IList<MutableProductEntity> GetMutableProductsInCart()
        {
            return _productsRepository.MutableProductsInCart.ToList();
        }

        public void UpdateProductPropertiesInRepository(ProductEntity productEntity)
        {
            // History and cart entries are combined into one list and then filtered. A weight good
            // matches only entries with the same barcode. Any other good matches every non-weight
            // entry with the same product id.
            var relatedProducts = _productsRepository.ProductsInHistory
                .Concat<IUpdatableProductEntity>(_productsRepository.MutableProductsInCart)
                .ToList()
                .Where(p => p.ProductId == productEntity.ProductId &&
                            (productEntity.UnitEntity.GoodFlag == GoodFlag.Weight
                                ? p.BarCode == productEntity.BarCode
                                : p.UnitEntity.GoodFlag != GoodFlag.Weight))
                .ToList();

            foreach (var relatedProduct in relatedProducts)
            {
                relatedProduct.UpdateProductProperties(productEntity);
            }
        }

        #endregion

        #region Private methods

        private async Task UpdateProductInDbAsync(IMutableProductEntity mutableProductEntity)
        {
            // The whole MutableProduct table is loaded and searched in memory, using the same
            // matching rule as the repository update.
            var mutableProducts = await _databaseContext.Connection.TableToListAsync<MutableProduct>();

            var existingMutableProduct = mutableProducts
                .FirstOrDefault(p => p.ProductId == mutableProductEntity.ProductId &&
                                     (mutableProductEntity.UnitEntity.GoodFlag == GoodFlag.Weight
                                         ? p.BarCode == mutableProductEntity.BarCode
                                         : p.GoodFlag != GoodFlag.Weight));

            // The quantity cannot be persisted without an existing row, so a missing row is
            // reported to the caller as an ArgumentException.
            if (existingMutableProduct is null)
            {
                throw new System.ArgumentException(
                    $"Product entity with Id {mutableProductEntity.ProductId} is not added to database! Not possible to update quantity.");
            }

            // The new quantity is copied onto the stored row inside a transaction. The string
            // argument describes this operation with the row's Id.
            await _databaseContext.Connection.RunQueriesInTransactionSafelyAsync(
                    () =>
                    {
                        existingMutableProduct.Quantity = mutableProductEntity.Quantity;
                        _databaseContext.Connection.UpdateAsync(existingMutableProduct);
                    }, $"Update mutable product with Id {existingMutableProduct.Id}")
                .ConfigureAwait(false);
        }

        #endregion
    }
}
