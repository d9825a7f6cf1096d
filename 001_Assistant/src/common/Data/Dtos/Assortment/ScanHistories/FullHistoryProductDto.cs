/*
 * One scan history record: the scanned good's ids and codes, the scan request as sent, and the
 * scan result with its own history metadata. ScanResult is a HistoryProductPropertiesDto, so it
 * carries product, trade and market properties plus a nested ScanHistoryDto.
 */
using System;

using Assistant.Data.Dtos.Assortment.Goods.Product;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.ScanHistories;

public class FullHistoryProductDto
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("goodId")]
    public long GoodId { get; set; }

    [JsonProperty("barCode")]
    public string BarCode { get; set; }

    [JsonProperty("vendorCode")]
    public string VendorCode { get; set; }

    [JsonProperty("scanRequest")]
    public ScanRequestDto ScanRequest { get; set; }

    [JsonProperty("scanResult")]
    public HistoryProductPropertiesDto ScanResult { get; set; }

    [JsonProperty("dateOfCreation")]
    public DateTimeOffset DateOfCreation { get; set; }

    [JsonProperty("dateOfModification")]
    public DateTimeOffset? DateOfModification { get; set; }
}
