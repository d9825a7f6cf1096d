/*
 * Keeps the cart in two places: the in-memory MutableProductsInCart list held by the products
 * repository, and MutableProduct rows with their ProductUnit rows in the Realm database. Loading
 * rebuilds the list from the rows and refreshes price, rest and tax data from the products
 * manager, falling back to the stored values when that call fails. Adding merges into a matching
 * line or puts a new line at the top and writes both rows in one transaction. Removal takes the
 * line out of the list first and deletes the rows only after an undo window, so the list and the
 * database differ for that span.
 */
using System.Linq.Expressions;
using Assistant.Common;
using Assistant.Data.Domain;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Enums;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Facades.Removable;
using Assistant.Managers;
using Assistant.Mappers;
using Assistant.Repositories;
using RENRILIO.Database;
using RENRILIO.IoC;
using RENRILIO.Messengers;
using Assistant.Database.RealmImpl;
using RENRILIO.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods;
using RENRILIO.Extensions;
using Realms;

namespace Assistant.Facades;

public class CartSyncFacade : ICartSyncFacade, IRemovableItemsFacade
{
	private readonly IProductsRepository _productsRepository;
	private readonly IDatabaseContext<SafeRealmAsyncConnection> _databaseContext;
	private readonly IProductsFacade _productsFacade;
	private readonly IProductsManager _productsManager;

	public CartSyncFacade(
		IProductsRepository productsRepository,
		IDatabaseContext<SafeRealmAsyncConnection> databaseContext,
		IProductsFacade productsFacade,
		IProductsManager productsManager)
	{
		_productsRepository = productsRepository;
		_databaseContext = databaseContext;
		_productsFacade = productsFacade;
		_productsManager = productsManager;
	}

	/// <summary>
	/// Replaces the whole in-memory cart with the database contents; GetCartProductsFromDbAsync
	/// swallows its errors, so a failure leaves the cart empty instead of throwing.
	/// </summary>
	public async Task LoadMutableProductsFromCartAsync()
	{
		var products = await GetCartProductsFromDbAsync();
		await _productsRepository.MutableProductsInCart.ReplaceWithAsync(products);
	}

	public async Task AddProductToCartAsync(IProductEntity productEntity, long ndsTypeId, decimal ndsValue, bool isForRequest, int count = 1)
	{
		// Services match on ProductId alone. For other goods the ids must match and, if the added
		// product is weighted, so must the barcode; if it is not weighted, only a non-weighted
		// line matches, so a piece item never merges into a weighed line.
		var cartProduct = _productsRepository.MutableProductsInCart.FirstOrDefault(p =>
			p.GoodType.IsService()
				? p.ProductId == productEntity.ProductId
				: (p.ProductId == productEntity.ProductId &&
				   (productEntity.UnitEntity.GoodFlag == GoodFlag.Weight
					   ? p.BarCode == productEntity.BarCode
					   : p.UnitEntity.GoodFlag != GoodFlag.Weight)));
		var quantity = productEntity.UnitEntity.GetQuantity(count);
		
		// A matched weighted line is left unchanged, so scanning the same weighed barcode twice
		// does nothing; a matched piece line gets the sum, e.g. 2 in the cart plus 1 from
		// GetQuantity becomes 3.
		if (cartProduct is null)
			await AddNewProductToCartAsync(productEntity, ndsTypeId, ndsValue, isForRequest, quantity);
		else if (cartProduct.UnitEntity.GoodFlag != GoodFlag.Weight)
		{
			quantity += cartProduct.Quantity;
			await _productsFacade.ChangeProductQuantityAsync(cartProduct, quantity);
		}
	}

	/// <summary>
	/// Empties only the in-memory history and cart; the database rows stay, so a later
	/// LoadMutableProductsFromCartAsync brings the cart back.
	/// </summary>
	public void Clear()
	{
		_productsRepository.ProductsInHistory.Clear();
		_productsRepository.MutableProductsInCart.Clear();
	}

	/// <summary>
	/// Removes the line at once and waits Constants.UndoAnimationDuration. Cancelling during the
	/// wait makes Task.Delay throw; finally then reinserts the line at its old index and the
	/// exception still propagates. If the wait completes, the rows are deleted by product id and
	/// barcode, then onItemRemoved runs.
	/// </summary>
	public async Task RemoveItemAsync(long itemHistoryId, CancellationToken cancellationToken, Action onItemRemoved)
	{
		var itemToDelete = _productsRepository.MutableProductsInCart.FirstOrDefault(x=> x.Id == itemHistoryId);
		var itemToDeleteIndex = _productsRepository.MutableProductsInCart.IndexOf(itemToDelete);
		_productsRepository.MutableProductsInCart.RemoveAt(itemToDeleteIndex);
		try
		{
			await Task.Delay(Constants.UndoAnimationDuration, cancellationToken);
		}
		finally
		{
			if (cancellationToken.IsCancellationRequested)
			{
				_productsRepository.MutableProductsInCart.Insert(itemToDeleteIndex, itemToDelete);
			}
			else
			{
				await RemoveProductFromDbAsync(itemToDelete.ProductId, itemToDelete.BarCode);
				onItemRemoved();
			}
		}
	}
	
	private Task RemoveProductFromDbAsync(long productId) => RemoveProductFromDbAsync(productId, null);

	/// <summary>
	/// Loads every product and unit row and takes the first product with this id, with any barcode
	/// accepted when barCode is null; First throws if no product or unit matches. Both rows are
	/// deleted in one transaction.
	/// </summary>
	private async Task RemoveProductFromDbAsync(long productId, string barCode)
	{
		var products = await _databaseContext.Connection.TableToListAsync<MutableProduct>();
		var units = await _databaseContext.Connection.TableToListAsync<ProductUnit>();
		var productToDelete = products.First(p => p.ProductId == productId && (barCode == null || p.BarCode == barCode));
		var unitToDelete = units.First(u => u.Id == productToDelete.UnitId);
		await _databaseContext.Connection.RunQueriesInTransactionSafelyAsync(() =>
		{
			_databaseContext.Connection.DeleteAsync(productToDelete);
			_databaseContext.Connection.DeleteAsync(unitToDelete);
		}, $"Deleting mutable product with Id {productToDelete.Id}");
	}

	/// <summary>
	/// The list is cleared first, then every unit and product row in the database is deleted, not
	/// only those the list held.
	/// </summary>
	public async Task RemoveAllItemsAsync()
	{
		_productsRepository.MutableProductsInCart.Clear();
		await _databaseContext.Connection.RunQueriesInTransactionSafelyAsync(() =>
		{
			_databaseContext.Connection.DeleteAllAsync<ProductUnit>();
			_databaseContext.Connection.DeleteAllAsync<MutableProduct>();
		}, "Deleting all products").ConfigureAwait(false);
	}

	private async Task<IList<MutableProductEntity>> GetCartProductsFromDbAsync()
	{
		try
		{
			IList<ProductRemaindersEntity> productsInRemainders = new List<ProductRemaindersEntity>();
			// Rows with a null barcode are skipped; Freeze gives read-only snapshots of the Realm
			// objects that stay readable across the awaits below.
			var products = (await _databaseContext.Connection.TableToListAsync<MutableProduct>(p => p.BarCode != null)).Select(p => p.Freeze())
				.ToList();
			var productUnits = (await _databaseContext.Connection.TableToListAsync<ProductUnit>()).Select(p => p.Freeze()).ToList();
			var result = new List<MutableProductEntity>();

			if (products.IsEmpty())
				return result;

			try
			{
				// A failure is handled and leaves productsInRemainders empty, so every line is
				// built from its stored values.
				productsInRemainders = await _productsManager.GetProductRemaindersAsync(products.Select(p => p.ProductId).ToList());
			}
			catch (Exception e)
			{
				e.Handle();
			}

			foreach (var product in products)
			{
				try
				{
					var productEntityInRemainder =
						productsInRemainders.FirstOrDefault(r => r.GoodId == product.ProductId);
					var productUnit = productUnits.First(u => u.Id == product.UnitId);

					var unit = new UnitEntity(
						productUnit.UnitId,
						productUnit.Name,
						productUnit.IsInteger,
						productUnit.GoodFlag, 
						productUnit.PackFactor, 
						productUnit.PackQuantity);
					// Price, rest, tax type, tax value and request flag come from the remainders
					// answer when it lists this product, else from the stored row; IsEkd defaults
					// to false.
					var productEntity = new ProductEntity(
						product.ProductId,
						product.GoodType,
						productEntityInRemainder?.Price ?? product.Price,
						product.OldPrice,
						product.BarCode,
						product.VendorCode,
						product.Name,
						product.PreviewPicture,
						productEntityInRemainder?.Rest ?? product.Rest,
						unit,
						product.IsRestsIgnored,
						productEntityInRemainder.GetBadges(),
						productEntityInRemainder?.IsEkd ?? false);

					// The quantity is taken from the first stored row with the same barcode.
					var mutableProduct = products.FirstOrDefault(p => p.BarCode == productEntity.BarCode);

					if (mutableProduct is not null)
					{
						var mutableProductEntity = new MutableProductEntity(
							productEntity,
							productEntityInRemainder?.NdsTypeId ?? product.NdsTypeId,
							productEntityInRemainder?.NdsValue ?? product.NdsValue,
							productEntityInRemainder?.IsForRequest ?? product.IsForRequest,
							mutableProduct.Quantity);

						result.Add(mutableProductEntity);
					}
				}
				catch (ProductNotFoundException)
				{
					// When building a line throws ProductNotFoundException, the first stored row
					// with this product id is deleted and the loop moves on.
					await RemoveProductFromDbAsync(product.ProductId);
				}
			}

			return result;
		}
		catch (Exception exception)
		{
			// Any other failure is handled and an empty cart is returned.
			exception.Handle();
			return new List<MutableProductEntity>();
		}
	}

	private async Task AddNewProductToCartAsync(IProductEntity productEntity, long ndsTypeId, decimal ndsValue, bool isForRequest, decimal quantity)
	{
		var mutableProductEntity = new MutableProductEntity(productEntity, ndsTypeId, ndsValue, isForRequest, quantity);

		// The list gets the new line before the database write. The unit row is mapped first
		// because the product row stores its Id.
		_productsRepository.MutableProductsInCart.Insert(0, mutableProductEntity);

		var productUnit = UnitMapper.MapToDbModel(mutableProductEntity.UnitEntity);
		var newMutableProduct = MutableProductMapper.MapToDbModel(mutableProductEntity, productUnit.Id);
		await _databaseContext.Connection.RunQueriesInTransactionSafelyAsync(() =>
		{
			_databaseContext.Connection.InsertAsync(productUnit);
			_databaseContext.Connection.InsertAsync(newMutableProduct);
		}, $"Add mutable product with ProductId {mutableProductEntity.ProductId} and unit {productUnit.Name} for it");
	}
}
