/*
 * Keeps an in-memory draft list of price tags (the repository's MutablePriceTagsInDraft) in step
 * with the Realm tables of price tags, their per-product formats and the default formats. Loading
 * reads tags and formats, joins them by ProductId with product remainders, and replaces the draft.
 * Adding applies the repository's default formats, puts tags into the draft first and then writes
 * them to the database, where each product's format rows are rewritten through
 * UpdatePriceTagFormatsAsync. Removing a single item follows an undo pattern, and a forced format
 * override also replaces the stored and in-memory default formats.
 */
using Assistant.Common;
using Assistant.Database.RealmImpl;
using Assistant.Data.Domain;
using Assistant.Data.Entities.Assortment.Goods;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Facades.Removable;
using Assistant.Mappers;
using Assistant.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENRILIO.Database;
using RENRILIO.Extensions;
using Realms;
using Realms.Exceptions;
using Assistant.Managers;

namespace Assistant.Facades
{
	public class PriceLabelsSyncFacade : IPriceLabelsSyncFacade, IRemovableItemsFacade
	{
		private readonly IPriceTagsRepository _priceTagsRepository;
		private readonly IPriceTagFormatsRepository _priceTagFormatsRepository;
		private readonly IProductsManager _productsManager;
		/// <summary>
		/// Shared connection used for every table read and every transactional write below.
		/// </summary>
		private readonly IDatabaseContext<SafeRealmAsyncConnection> _databaseContext;

		public PriceLabelsSyncFacade(IPriceTagsRepository priceTagsRepository,
			IPriceTagFormatsRepository priceTagFormatsRepository,
			IProductsManager productsManager,
			IDatabaseContext<SafeRealmAsyncConnection> databaseContext)
		{
			_priceTagsRepository = priceTagsRepository;
			_priceTagFormatsRepository = priceTagFormatsRepository;
			_productsManager = productsManager;
			_databaseContext = databaseContext;
		}

		#region IPriceLabelsSyncFacade implementation
		/// <summary>
		/// The draft is replaced wholesale, so tags that exist only in memory are dropped; the
		/// returned count is the number of tags read and joined.
		/// </summary>
		public async Task<int> LoadPriceTagsAsync()
		{
			var priceTagsEntities = await GetPriceTagsWithSelectedFormatsFromDbAsync();
			await _priceTagsRepository.MutablePriceTagsInDraft.ReplaceWithAsync(priceTagsEntities);
			return priceTagsEntities.Count;
		}

		public async Task AddPriceTagAsync(MutablePriceTagEntity mutablePriceTagEntity)
		{
			// Default formats are mapped with this tag's ProductId so that each format row is
			// bound to the product.
			var selectedFormats = _priceTagFormatsRepository.DefaultPriceTagFormats
																			.Select(f => PriceTagFormatMapper.Map(f, mutablePriceTagEntity.ProductId));
			mutablePriceTagEntity.UpdateSelectedFormats(selectedFormats);

			// The tag must be in the draft before the database write, because
			// AddPriceTagsToDbAsync reaches UpdateSelectedFormatsInRepository, which looks the tag
			// up in the draft by ProductId.
			_priceTagsRepository.MutablePriceTagsInDraft.Add(mutablePriceTagEntity);
			await AddPriceTagsToDbAsync(new[] { mutablePriceTagEntity });
		}

		public async Task AddPriceTagsAsync(IList<HistoryProductEntity> historyProductEntities)
		{
			// Products already in the draft are skipped and duplicates keep their first entry, so
			// inputs for products 5, 5 and 7, with 7 already drafted, yield one new tag for 5.
			List<MutablePriceTagEntity> mutablePriceTagEntities = historyProductEntities
											.Where(entity => _priceTagsRepository.MutablePriceTagsInDraft.All(priceTagInDraft => priceTagInDraft.ProductId != entity.ProductId))
											.GroupBy(vmItem => vmItem.ProductId)
											.Select(group => group.First())
											.Select(PriceTagMapper.MapToMutablePriceTag)
											.ToList();

			foreach(var mutablePriceTagEntity in mutablePriceTagEntities)
			{
				var selectedFormats = _priceTagFormatsRepository.DefaultPriceTagFormats
																				.Select(f => PriceTagFormatMapper.Map(f, mutablePriceTagEntity.ProductId));
				mutablePriceTagEntity.UpdateSelectedFormats(selectedFormats);
			}

			// Added to the draft before the database write for the same lookup reason as in
			// AddPriceTagAsync.
			await _priceTagsRepository.MutablePriceTagsInDraft.AddRangeAsync(mutablePriceTagEntities);
			await AddPriceTagsToDbAsync(mutablePriceTagEntities);
		}

		/// <summary>
		/// Clears tags and per-product format rows in one transaction; DefaultPriceTagFormat rows
		/// are left as they are.
		/// </summary>
		public async Task RemoveAllItemsAsync()
		{
			_priceTagsRepository.MutablePriceTagsInDraft.Clear();

			await _databaseContext.Connection.RunQueriesInTransactionSafelyAsync(() =>
			{
				_databaseContext.Connection.DeleteAllAsync<MutablePriceTag>();
				_databaseContext.Connection.DeleteAllAsync<MutablePriceTagFormat>();
			}, "Delete all price tags");
		}

		public async Task RemoveItemAsync(long id, CancellationToken cancellationToken, Action onItemRemoved)
		{
			// The id is matched against ProductId, not against a row key.
			var itemToDelete = _priceTagsRepository.MutablePriceTagsInDraft.FirstOrDefault(x => x.ProductId == id);
			var deleteItemIndex = _priceTagsRepository.MutablePriceTagsInDraft.IndexOf(itemToDelete);

			// The item disappears from the draft at once, and its index is kept so that an undo
			// can put it back in the same place.
			_priceTagsRepository.MutablePriceTagsInDraft.RemoveAt(deleteItemIndex);

			try
			{
				// Cancelling the token during the delay makes Task.Delay throw; the finally block
				// then restores the item, and the cancellation exception still propagates to the
				// caller.
				await Task.Delay(Constants.UndoAnimationDuration, cancellationToken);
			}
			finally
			{
				if (cancellationToken.IsCancellationRequested)
					_priceTagsRepository.MutablePriceTagsInDraft.Insert(deleteItemIndex, itemToDelete);
				else
				{
					// Only an uncancelled wait commits the removal to the database and notifies
					// the caller.
					await RemovePriceTagFromDbAsync(itemToDelete!);

					onItemRemoved.Invoke();
				}
			}
		}

		/// <summary>
		/// Every id in productsIds must have a draft tag, because UpdateSelectedFormatsInRepository
		/// uses First. The same format set is applied to every listed product. With
		/// forceFormatsOverride, all per-product and default format rows are deleted, rows are
		/// re-created only for the listed products, and the defaults come from the first listed
		/// product's formats.
		/// </summary>
		public async Task UpdatePriceTagFormatsAsync(IEnumerable<MutablePriceTagFormatEntity> formatsEntities, IEnumerable<long> productsIds, bool forceFormatsOverride)
		{
			var updatedPriceTagEntities = productsIds.Select(productId => UpdateSelectedFormatsInRepository(formatsEntities, productId))
																.ToList();
			await UpdateSelectedFormatsInDbAsync(updatedPriceTagEntities, forceFormatsOverride);

			if (forceFormatsOverride)
			{
				var defaultFormatsEntities = formatsEntities.ToList();
				// Keeps the repository's in-memory defaults equal to the defaults just written to
				// the database.
				UpdateDefaultFormatsInDbRepository(defaultFormatsEntities);
			}
		}
		#endregion

		#region Private methods
		private void UpdateDefaultFormatsInDbRepository(IEnumerable<MutablePriceTagFormatEntity> formatsEntities)
			=> _priceTagFormatsRepository.DefaultPriceTagFormats.ReplaceWith(formatsEntities.Select(e => PriceTagFormatMapper.Map(e)));


		private async Task UpdateSelectedFormatsInDbAsync(IList<MutablePriceTagEntity> updatedPriceTagEntities, bool forceFormatsOverride)
		{
			// Deletion must come before insertion; the other way round, the freshly inserted rows
			// for these products would be deleted.
			await RemoveSelectedFormatsFromDbAsync(updatedPriceTagEntities, forceFormatsOverride);
			await InsertSelectedFormatsInDbAsync(updatedPriceTagEntities, forceFormatsOverride);
		}

		private async Task RemoveSelectedFormatsFromDbAsync(IEnumerable<MutablePriceTagEntity> updatedPriceTagEntities, bool forceFormatsOverride)
		{
			Action realmFunction;
			string descriptionEntry;

			if (forceFormatsOverride)
			{
				realmFunction = () =>
				{
					_databaseContext.Connection.DeleteAllAsync<MutablePriceTagFormat>();
					_databaseContext.Connection.DeleteAllAsync<DefaultPriceTagFormat>();
				};

				descriptionEntry = "Deleting price tag and default price tag formats for items";
			}
			else
			{
				// Without the override, only format rows whose ProductId is among the updated
				// products are removed.
				var updatedProductIds = updatedPriceTagEntities.Select(entity => entity.ProductId).ToList();

				// Cannot use backing field in linq expression
				var priceTagFormats = await _databaseContext.Connection.TableToListAsync<MutablePriceTagFormat>();
				var mutableFormatsToDelete = priceTagFormats.Where(format => updatedProductIds.Contains(format.ProductId))
																	.Select(format => format.Freeze()).ToList();

				realmFunction = () =>
				{
					foreach (var deleteFormat in mutableFormatsToDelete)
						_databaseContext.Connection.DeleteAsync(deleteFormat);
				};
				// The log text lists the ids, for example "Deleting price tag formats with
				// ProductId 3, 8".
				descriptionEntry = $"Deleting price tag formats with ProductId {string.Join(", ", updatedProductIds)}";
			}

			await _databaseContext.Connection.RunQueriesInTransactionSafelyAsync(realmFunction, descriptionEntry);
		}

		private async Task InsertSelectedFormatsInDbAsync(IList<MutablePriceTagEntity> updatedPriceTagEntities, bool forceFormatsOverride)
		{
			var mutableFormatsToInsert = new List<MutablePriceTagFormat>();
			foreach (var updatedPriceTagEntity in updatedPriceTagEntities)
			{
				// Each entity's current SelectedFormats becomes a set of rows keyed by its
				// ProductId.
				IEnumerable<MutablePriceTagFormat> mutableDbFormats = PriceTagFormatMapper.Map(updatedPriceTagEntity.SelectedFormats, updatedPriceTagEntity.ProductId);
				mutableFormatsToInsert.AddRange(mutableDbFormats);
			}

			var defaultFormatsToInsert = new List<DefaultPriceTagFormat>();
			if (forceFormatsOverride)
			{
				// With the override, the list must not be empty, since First throws on an empty
				// sequence.
				var defaultFormats = updatedPriceTagEntities
											.First()
											.SelectedFormats
											.Select(e => PriceTagFormatMapper.MapToDbModel(e))
											.ToList();
				defaultFormatsToInsert.AddRange(defaultFormats);
			}

			await _databaseContext.Connection.RunQueriesInTransactionSafelyAsync(() =>
			{
				_databaseContext.Connection.InsertAllAsync(mutableFormatsToInsert, true);
				if (forceFormatsOverride)
					_databaseContext.Connection.InsertAllAsync(defaultFormatsToInsert.Distinct(), true);
			}, $"Inserting price tag formats for {mutableFormatsToInsert.Count} items");
		}

		/// <summary>
		/// Changes the draft entity in place, so the UI list and the later database write both see
		/// the new formats.
		/// </summary>
		private MutablePriceTagEntity UpdateSelectedFormatsInRepository(IEnumerable<MutablePriceTagFormatEntity> formatsEntities, long productId)
		{
			var updatedPriceTagEntity = _priceTagsRepository.MutablePriceTagsInDraft.First(entity => entity.ProductId == productId);
			updatedPriceTagEntity.UpdateSelectedFormats(formatsEntities);

			return updatedPriceTagEntity;
		}

		private async Task RemovePriceTagFromDbAsync(MutablePriceTagEntity mutablePriceTagEntity)
		{
			var priceTagsList = await _databaseContext.Connection.TableToListAsync<MutablePriceTag>();
			// First throws if the tag is no longer in the table.
			var priceTagToDelete = priceTagsList.First(p => p.ProductId == mutablePriceTagEntity.ProductId);

			// Cannot use backing field in linq expression
			var formatsList = await _databaseContext.Connection.TableToListAsync<MutablePriceTagFormat>();
			var priceTagSelectedMutableFormats = formatsList
																	.Where(x => x.ProductId == priceTagToDelete.ProductId)
																	.ToList();

			// The tag and its format rows are deleted in one transaction.
			await _databaseContext.Connection.RunQueriesInTransactionSafelyAsync(() =>
			{
				_databaseContext.Connection.DeleteAsync(priceTagToDelete);
				foreach (var format in priceTagSelectedMutableFormats)
					_databaseContext.Connection.DeleteAsync(format);
			}, $"Deleting price tag with ProductId {priceTagToDelete.ProductId}");
		}

		private async Task<IList<MutablePriceTagEntity>> GetPriceTagsWithSelectedFormatsFromDbAsync()
		{
			// Starts empty, so a failed or skipped remainder lookup still lets the join run; tags
			// then get a null remainder from FirstOrDefault.
			IList<ProductRemaindersEntity> reminders = new List<ProductRemaindersEntity>();

			IList<MutablePriceTag> priceTags = await GetDomainEntitiesFromDbAsync<MutablePriceTag>();
			var priceTagsList = new List<MutablePriceTag>(priceTags);

			var selectedPriceTagFormats = await GetDomainEntitiesFromDbAsync<MutablePriceTagFormat>();

			if (priceTagsList.Count > 0)
			{
				// A failure of the remainder lookup is handled here so that the price tags can
				// still load without remainder data.
				try
				{
					var fromDb = await _productsManager.GetProductRemaindersAsync(priceTagsList.Select(p => p.ProductId).ToList());
					reminders = fromDb;
				}
				catch(Exception e)
				{
					e.Handle();
				}
			}

			// GroupJoin pairs each tag with all of its format rows, and a tag with no rows gets an
			// empty group; for example, tag 5 with two format rows maps to one entity holding
			// both.
			return priceTagsList.GroupJoin(selectedPriceTagFormats,
				priceTag => priceTag.ProductId,
				priceTagFormats => priceTagFormats.ProductId,
				(priceTag, priceTagFormats) => PriceTagMapper.Map(priceTag, priceTagFormats, reminders.FirstOrDefault(r => r.GoodId == priceTag.ProductId))!)
				.ToList();
		}

		private async Task AddPriceTagsToDbAsync(IList<MutablePriceTagEntity> mutablePriceTagEntities)
		{
			var priceTags = mutablePriceTagEntities.Select(entity => PriceTagMapper.MapToDbModel(entity))
															.ToList();
			// Tag rows are written first, and format rows follow per entity below.
			await _databaseContext.Connection.RunQueriesInTransactionSafelyAsync(() =>
			{
				_databaseContext.Connection.InsertAllAsync(priceTags, true);
			}, "Adding price tags");

			foreach (var entity in mutablePriceTagEntities)
			{
				// Entities without formats skip the format rewrite; the rest have their product's
				// rows replaced without touching the defaults.
				if (entity.SelectedFormats.Count > 0)
					await UpdatePriceTagFormatsAsync(entity.SelectedFormats, new[] { entity.ProductId }, false);
			}
		}

		private async Task<IList<TDomainEntity>> GetDomainEntitiesFromDbAsync<TDomainEntity>() where TDomainEntity : RealmObject
		{
			IEnumerable<TDomainEntity> list;

			try
			{
				// Rows are frozen so that they can be used after the await, which may resume on
				// another thread because of ConfigureAwait(false).
				list = (await _databaseContext.Connection.TableToListAsync<TDomainEntity>().ConfigureAwait(false)).Select(e => e.Freeze());
			}
			catch (RealmMismatchedConfigException ex)
			{
				ex.Handle();
				list = Array.Empty<TDomainEntity>();
			}
			catch (Exception e)
			{
				e.Handle();
				list = Array.Empty<TDomainEntity>();
			}

			return list.ToList();
		}
		#endregion
	}
}
