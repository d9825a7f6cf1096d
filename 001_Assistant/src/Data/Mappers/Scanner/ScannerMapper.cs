/*
 * Converts a scan result DTO into an entity, choosing the entity subclass from the reported entity
 * type.
 */
using Assistant.Data.Dtos.Scanner;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Entities.Scanner;
using Assistant.Data.Enums.Scanner;

namespace Assistant.Mappers.Scanner
{
    public static class ScannerMapper
    {
        public static ScanOutputEntity Map(this ScanOutputDto dto)
        {
            switch (dto.EntityType)
            {
                case ScanEntityType.Good:
                    // For a good, the DTO is cast to its goods subclass and wrapped as a history
                    // product.
                    return MapScanGoodOutputEntity(dto as GoodScanOutputDto);
                    
                case ScanEntityType.Customer:
                    // For a customer, the nested customer is mapped and kept with the type and
                    // deep link.
                    return MapScanCustomerOutputEntity(dto as CustomerScanOutputDto);
            }

            // Any other entity type ends here, keeping only its type and deep link.
            return new ScanOutputEntity(dto.EntityType, dto.DeepLink);
        }

        private static ScanCustomerOutputEntity MapScanCustomerOutputEntity(CustomerScanOutputDto dto)
        {
            return new(dto.Customer.Map(), dto.EntityType, dto.DeepLink);
        }

        private static ScanGoodOutputEntity MapScanGoodOutputEntity(GoodScanOutputDto dto)
        {
            // The history product entity is constructed from the whole goods DTO.
            return new(dto.EntityType, dto.DeepLink, new HistoryProductEntity(dto));
        }
    }
}
