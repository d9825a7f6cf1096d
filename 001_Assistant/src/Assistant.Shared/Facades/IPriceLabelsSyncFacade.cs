/*
 * Price tag syncing that also removes items: loading returns a count, tags are added singly or
 * from scan history products, and formats are applied to product ids, optionally forcing existing
 * formats to be replaced.
 */
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Facades.Removable;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Assistant.Facades
{
    public interface IPriceLabelsSyncFacade : IRemovableItemsFacade
    {
        Task<int> LoadPriceTagsAsync();

        Task AddPriceTagAsync(MutablePriceTagEntity mutablePriceTagEntity);

        Task AddPriceTagsAsync(IList<HistoryProductEntity> historyProductEntities);

        Task UpdatePriceTagFormatsAsync(IEnumerable<MutablePriceTagFormatEntity> formatsEntities, IEnumerable<long> productsIds, bool forceFormatsOverride);
    }
}
