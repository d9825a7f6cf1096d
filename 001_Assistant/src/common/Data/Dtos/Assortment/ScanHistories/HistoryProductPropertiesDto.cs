/*
 * Extends ProductPropertiesDto with the history entry read from the JSON key scanHistory.
 */
using Assistant.Data.Dtos.Assortment.Goods.Product;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.ScanHistories;

public class HistoryProductPropertiesDto : ProductPropertiesDto
{
    [JsonProperty("scanHistory")]
    public ScanHistoryDto ScanHistory { get; set; }

}
