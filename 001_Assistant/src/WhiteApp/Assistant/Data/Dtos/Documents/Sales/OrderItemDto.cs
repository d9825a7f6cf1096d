/*
 * Order line on top of BaseDocumentItemDto, adding pieces, order book references, comment, request
 * flag, bonus, currency and manual bonus or reserve values.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales;

public class OrderItemDto : BaseDocumentItemDto
{
    /// <summary>
    /// Nullable int, so no pieces stays distinct from zero pieces.
    /// </summary>
    [JsonProperty("pieces")]
    public int? Pieces { get; set; }

    [JsonProperty("ordersbookLineId")]
    public long OrdersbookLineId { get; set; }

    [JsonProperty("ordersbookId")]
    public long OrdersbookId { get; set; }

    [JsonProperty("comment")]
    public string Comment { get; set; }

    [JsonProperty("isForRequest")]
    public bool IsForRequest { get; set; }

    /// <summary>
    /// The only double here; C# has no implicit conversion to decimal, so mixing it with the
    /// decimal fields needs an explicit cast.
    /// </summary>
    [JsonProperty("bonusObtained")]
    public double BonusObtained { get; set; }

    [JsonProperty("currencyId")]
    public long? CurrencyId { get; set; }

    /// <summary>
    /// Non-nullable, so a line with no currency still carries a rate, 0 when absent.
    /// </summary>
    [JsonProperty("currencyRate")]
    public decimal CurrencyRate { get; set; }

    [JsonProperty("manualBonus")]
    public decimal ManualBonus { get; set; }

    [JsonProperty("manualBonusPercent")]
    public decimal ManualBonusPercent { get; set; }

    [JsonProperty("manualReserve")]
    public decimal ManualReserve { get; set; }
}
