/*
 * Holds two in-memory collections of price tag formats, one paged and one of defaults. Both are
 * created empty in the constructor and exposed through get-only properties, so callers fill and
 * clear them in place rather than replacing them.
 */
using Assistant.Collections;
using Assistant.Database;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Enums.Documents;
using Assistant.Utils;

namespace Assistant.Repositories
{
    public class PriceTagFormatsRepository : IPriceTagFormatsRepository
    {
        public PriceTagFormatsRepository()
        {
            PriceTagFormats = new PaginatedExtendedObservableCollection<PriceTagFormatEntity>();
            DefaultPriceTagFormats = new SafeObservableCollection<PriceTagDefaultFormatEntity>();
        }
        
        public PaginatedExtendedObservableCollection<PriceTagFormatEntity> PriceTagFormats { get; }
        
        public SafeObservableCollection<PriceTagDefaultFormatEntity> DefaultPriceTagFormats { get; }
    }
}
