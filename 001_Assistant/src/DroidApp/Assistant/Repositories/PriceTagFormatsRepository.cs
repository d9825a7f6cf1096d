using Assistant.Collections;
using Assistant.Database;
using Assistant.Database.Abstractions;
using Assistant.Database.Abstractions.LocalStorage;
using Assistant.Database.Abstractions.WerpFileStorage;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Data.Enums.Documents;
using Assistant.Mappers.Documents.PriceLabels;
using Assistant.Providers.Network;
using Assistant.Providers.Network.Documents.PriceLabels;
using Assistant.Utils;
using Common.Extensions;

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
