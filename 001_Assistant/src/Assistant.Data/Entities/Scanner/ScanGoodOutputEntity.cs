/*
 * Scan output for a good: the base keeps the entity type and deep link, and this subclass adds a
 * product history record.
 */
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Enums.Scanner;

namespace Assistant.Data.Entities.Scanner
{
    public class ScanGoodOutputEntity : ScanOutputEntity
    {
        public ScanGoodOutputEntity(ScanEntityType entityType, string deepLink, HistoryProductEntity historyProductEntity) : base(entityType, deepLink) =>
            HistoryProductEntity = historyProductEntity;

        public HistoryProductEntity HistoryProductEntity { get; }
    }
}
