/*
 * Describes a scan lookup by bar or vendor code, an optional market and the entity types to match.
 */
using Assistant.Data.Enums.Scanner;

namespace Assistant.Data.Dtos.Scanner;

public class ScanRequestDto
{
    public string BarOrVendorCode { get; set; }
    public long? MarketId { get; set; }
    public bool WriteToHistory { get; set; }
    /// <summary>
    /// Starts as an empty object rather than null, so nested parameters can be set without a null
    /// check.
    /// </summary>
    public ScanAdditionalParametersDto AdditionalParameters { get; set; } = new();
    public ScanEntityType[] EntityTypes { get; set; }
}
