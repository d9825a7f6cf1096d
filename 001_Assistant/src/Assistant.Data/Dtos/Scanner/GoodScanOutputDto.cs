/*
 * Extends the scan output with an optional history id and product properties.
 */
using Assistant.Data.Dtos.Assortment.Goods.Product;

namespace Assistant.Data.Dtos.Scanner;

public class GoodScanOutputDto : ScanOutputDto
{
    public long? ScanHistoryId { get; set; }

    public ProductPropertiesDto GoodFromMarket { get; set; }
}
