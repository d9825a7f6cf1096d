/*
 * Base scan output carrying an entity type and a deep link string; ScanGoodOutputEntity extends it
 * with product history data.
 */
using Assistant.Data.Enums.Scanner;

namespace Assistant.Data.Entities.Scanner
{
    public class ScanOutputEntity
    {
        public ScanOutputEntity(ScanEntityType entityType, string deepLink)
        {
            EntityType = entityType;
            DeepLink = deepLink;
        }

        public ScanEntityType EntityType { get; }

        public string DeepLink { get; }
    }
}
