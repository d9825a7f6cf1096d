/*
 * Scan history metadata; HistoryId reads the JSON key id, and the modification time stays null
 * when absent.
 */
using System;

using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.ScanHistories;

public class ScanHistoryDto
{
    [JsonProperty("id")]
    public long HistoryId { get; set; }

    [JsonProperty("dateOfCreation")]
    public DateTimeOffset DateOfCreation { get; set; }

    [JsonProperty("dateOfModification")]
    public DateTimeOffset? DateOfModification { get; set; }
}
