/*
 * Keeps the repository's observable list of price tag formats in sync with the format manager and
 * the local database. Company formats are fetched only while the list is empty, and only when the
 * current user has a market; default formats are read from a database table and mapped into a
 * separate repository collection. Preferred flags are saved as a list of format type ids, and a
 * caller's selection can be overlaid onto the full list by format type id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Domain;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Facades.Observable;
using Assistant.Mappers;
using Assistant.Managers;
using Assistant.Repositories;
using RENRILIO.Database;
using RENRILIO.Extensions;
using Realms;

namespace Assistant.Facades
{
#nullable enable

    public class PriceLabelFormatsSyncFacade : ObservableItemsFacadeBase<PriceTagFormatEntity>, IPriceLabelFormatsSyncFacade
    {
        private readonly IPriceTagFormatsRepository _priceTagFormatsRepository;
        private readonly IPriceTagFormatsManager _priceTagFormatsManager;
        private readonly IUserContext _userContext;
        private readonly IDatabaseContext<Database.RealmImpl.SafeRealmAsyncConnection> _databaseContext;

        public PriceLabelFormatsSyncFacade(
            IPriceTagFormatsRepository priceTagFormatsRepository,
            IPriceTagFormatsManager priceTagFormatsManager,
            IUserContext userContext,
            IDatabaseContext<Database.RealmImpl.SafeRealmAsyncConnection> databaseContext)
        {
            _priceTagFormatsRepository = priceTagFormatsRepository;
            _priceTagFormatsManager = priceTagFormatsManager;
            _userContext = userContext;
            _databaseContext = databaseContext;

            SubscribeToEvents();
        }

        public override PaginatedExtendedObservableCollection<PriceTagFormatEntity> Entities
        {
            get { return _priceTagFormatsRepository.PriceTagFormats; }
        }

        /// <summary>
        /// Inserting at index 0 puts the new entity first in the shared list, so it appears at the
        /// top of any bound view.
        /// </summary>
        public override void Insert(PriceTagFormatEntity entity)
        {
            Entities.Insert(0, entity);
        }

        /// <summary>
        /// Completes at once: nothing is removed and onItemRemoved is not called.
        /// </summary>
        public override Task RemoveItemAsync(long id, CancellationToken cancellationToken, Action onItemRemoved)
        {
            return Task.CompletedTask;
        }

        public Task SavePreferredPriceTagFormatsAsync()
        {
            // If an entry marked preferred has a null FormatTypeId, .Value throws
            // InvalidOperationException and nothing is saved.
            var preferredFormats = Entities
                .Where(p => p.IsPreferred)
                .Select(p => p.FormatTypeId!.Value)
                .ToList();
            
            return _priceTagFormatsManager.SavePreferredPriceTagFormatsAsync(preferredFormats);
        }

        public async Task LoadAllFormatsAsync()
        {
            var user = await _userContext.GetCurrentUserAsync(false);
            var market = user.MarketEntity;

            if (market == null)
                return;

            // Only an empty list triggers a fetch, so later calls keep the list already loaded
            // instead of calling the manager again.
            if (_priceTagFormatsRepository.PriceTagFormats.IsEmpty())
            {
                var priceTagFormats = await _priceTagFormatsManager.GetAllFormatsAsync(market.CompanyId);

                await _priceTagFormatsRepository.PriceTagFormats.ReplaceWithAsync(priceTagFormats);
            }
        }
        
        public async Task LoadAllDefaultFormatsAsync()
        {
            // Each call replaces the default collection wholesale with the mapped table contents.
            var defaultPriceTagFormats = await _databaseContext.Connection.TableToListAsync<DefaultPriceTagFormat>();
            
            await _priceTagFormatsRepository.DefaultPriceTagFormats.ReplaceWithAsync(
                defaultPriceTagFormats.Select(f => PriceTagFormatMapper.Map(f)).ToList());
        }

        public IList<MutablePriceTagFormatEntity> GetDefaultFormats()
        {
            return PriceTagFormatMapper.Map(_priceTagFormatsRepository.DefaultPriceTagFormats);
        }

        public IEnumerable<IPriceTagFormatEntity> GetAllFormatsAndMarkOnlySelected(
            IEnumerable<MutablePriceTagFormatEntity> selectedFormats)
        {
            // Deferred: the join runs on enumeration and keeps the repository's order. Example:
            // formats with ids 1, 2, 3 and a selection holding id 2 yield format 1, the selected
            // entity 2, then format 3. A null FormatTypeId never matches a selection.
            return _priceTagFormatsRepository.PriceTagFormats.GroupJoin(
                selectedFormats,
                format => format.FormatTypeId,
                selectedFormat => selectedFormat.FormatTypeId,
                (format, selectedFormatTemp) =>
                {
                    var temp = selectedFormatTemp.ToList();

                    if (temp.IsEmpty())
                    {
                        return (IPriceTagFormatEntity) format;
                    }

                    // When several selected entries share an id, only the first is used.
                    return temp.First();
                });
        }
    }
}
