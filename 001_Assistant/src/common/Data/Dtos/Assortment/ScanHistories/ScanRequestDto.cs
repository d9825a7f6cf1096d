/*
 * Scan request parameters: one string that may hold a bar code or a vendor code, an int
 * localization, and flags for writing and overriding history.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Assortment.ScanHistories
{
    public class ScanRequestDto
    {
        [JsonProperty("barOrVendorCode")]
        public string BarOrVendorCode { get; set; }
        [JsonProperty("localization")]
        public int Localization { get; set; }
        [JsonProperty("writeToHistory")]
        public bool WriteToHistory { get; set; }
        [JsonProperty("overrideHistory")]
        public bool OverrideHistory { get; set; }
    }
}
