/*
 * One line of a price label document: the good (ids, article, barcode, names, producer, country,
 * brand), its pack and quantity, a series of buy and sell prices with their base and old variants,
 * discount and bonus flags, two text lines and promo data, plus the full ProductDto under "good".
 * Price fields are non-nullable decimals that read as 0 when missing, except OldPriceNds, which
 * stays null so an absent old price is kept apart from a zero one. Foreign ids such as GoodId,
 * PricelabelId and CompanyId are nullable, while PackId is required.
 */
using Assistant.Data.Dtos.Assortment.Goods.Product;
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.PriceLabels;

public class PriceLabelItemDto
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("articul")]
    public string Articul { get; set; }

    /// <summary>
    /// Nullable even though the nested Good object may also carry its own id.
    /// </summary>
    [JsonProperty("goodId")]
    public long? GoodId { get; set; }

    [JsonProperty("goodName")]
    public string GoodName { get; set; }

    [JsonProperty("packId")]
    public long PackId { get; set; }

    [JsonProperty("packName")]
    public string PackName { get; set; }

    /// <summary>
    /// Decimal quantity; IsInteger below is a separate flag and does not restrict this value here.
    /// </summary>
    [JsonProperty("quantity")]
    public decimal Quantity { get; set; }

    [JsonProperty("isInteger")]
    public bool IsInteger { get; set; }

    [JsonProperty("pricelabelLineId")]
    public long? PricelabelLineId { get; set; }

    [JsonProperty("pricelabelId")]
    public long? PricelabelId { get; set; }

    [JsonProperty("marketId")]
    public long? MarketId { get; set; }

    [JsonProperty("barcode")]
    public string Barcode { get; set; }

    [JsonProperty("producerId")]
    public long? ProducerId { get; set; }

    [JsonProperty("producerName")]
    public string ProducerName { get; set; }

    [JsonProperty("countryName")]
    public string CountryName { get; set; }

    /// <summary>
    /// Kept under its own key as a non-nullable decimal.
    /// </summary>
    [JsonProperty("kkkk")]
    public decimal Kkkk { get; set; }

    [JsonProperty("buyPack")]
    public string BuyPack { get; set; }

    [JsonProperty("buyPriceNds")]
    public decimal BuyPriceNds { get; set; }

    [JsonProperty("baseBuyPriceNds")]
    public decimal BaseBuyPriceNds { get; set; }

    [JsonProperty("oldBuyPriceNds")]
    public decimal OldBuyPriceNds { get; set; }

    [JsonProperty("oldBuyPrice2Nds")]
    public decimal OldBuyPrice2Nds { get; set; }

    [JsonProperty("line1")]
    public string Line1 { get; set; }

    [JsonProperty("line2")]
    public string Line2 { get; set; }

    [JsonProperty("size2")]
    public int Size2 { get; set; }

    [JsonProperty("isImport")]
    public bool IsImport { get; set; }

    [JsonProperty("promoMessage")]
    public string PromoMessage { get; set; }

    [JsonProperty("sellPriceNds")]
    public decimal SellPriceNds { get; set; }

    [JsonProperty("newPriceNds")]
    public decimal NewPriceNds { get; set; }

    /// <summary>
    /// The only nullable price, so null means no old price was sent.
    /// </summary>
    [JsonProperty("oldPriceNds")]
    public decimal? OldPriceNds { get; set; }

    /// <summary>
    /// Decimal with default 0; DiscountBlocked and BonusBlocked are independent flags beside it.
    /// </summary>
    [JsonProperty("discountPercent")]
    public decimal DiscountPercent { get; set; }

    [JsonProperty("discountBlocked")]
    public bool DiscountBlocked { get; set; }

    [JsonProperty("bonusBlocked")]
    public bool BonusBlocked { get; set; }

    [JsonProperty("baseSellPriceNds")]
    public decimal BaseSellPriceNds { get; set; }

    [JsonProperty("baseSellPriceo1Nds")]
    public decimal BaseSellPriceo1Nds { get; set; }

    [JsonProperty("baseSellPriceo2Nds")]
    public decimal BaseSellPriceo2Nds { get; set; }

    [JsonProperty("baseNewPriceNds")]
    public decimal BaseNewPriceNds { get; set; }

    [JsonProperty("companyId")]
    public long? CompanyId { get; set; }

    /// <summary>
    /// Key and name are "ricelabelTypeId" and RicelabelTypeId exactly as written; JSON that uses
    /// another spelling will not fill it.
    /// </summary>
    [JsonProperty("ricelabelTypeId")]
    public long? RicelabelTypeId { get; set; }

    [JsonProperty("sellPackId")]
    public long? SellPackId { get; set; }

    [JsonProperty("buyPackId")]
    public long? BuyPackId { get; set; }

    [JsonProperty("locale")]
    public string Locale { get; set; }

    [JsonProperty("isUsed")]
    public bool IsUsed { get; set; }

    [JsonProperty("promoTypeId")]
    public long? PromoTypeId { get; set; }

    [JsonProperty("brandName")]
    public string BrandName { get; set; }

    [JsonProperty("isSalling")]
    public bool IsSalling { get; set; }

    [JsonProperty("isVtm")]
    public bool IsVtm { get; set; }

    [JsonProperty("reference")]
    public string Reference { get; set; }

    [JsonProperty("documentPrefix")]
    public string DocumentPrefix { get; set; }

    [JsonProperty("group")]
    public string Group { get; set; }

    /// <summary>
    /// Full product object, null when "good" is absent.
    /// </summary>
    [JsonProperty("good")]
    public ProductDto Good { get; set; }
}
