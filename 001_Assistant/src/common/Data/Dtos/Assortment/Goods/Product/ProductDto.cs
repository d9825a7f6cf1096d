/*
 * Core product record from the server: identifiers and codes, status flags, packaging, online
 * catalogue data and audit fields. It links to PackDto and OnlinePropertiesDto and is wrapped by
 * ProductPropertiesDto together with trade and market properties.
 */
using System;
using Newtonsoft.Json;
using Assistant.Data.Enums;

namespace Assistant.Data.Dtos.Assortment.Goods.Product;

public class ProductDto
{
    /// <summary>
    /// IsAut is a public field, not a property; Newtonsoft still binds it through JsonProperty, and
    /// it stays false when the key is absent.
    /// </summary>
    [JsonProperty("isAut")] public bool IsAut = false; // Является ли продукт АУТ

    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("goodType")]
    public GoodType GoodType { get; set; }

    [JsonProperty("code")]
    public string Code { get; set; }

    [JsonProperty("image")]
    public string Image { get; set; }

    [JsonProperty("barCode")]
    public string BarCode { get; set; }

    [JsonProperty("vendorCode")]
    public string VendorCode { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("doNotControlRests")]
    public bool DoNotControlRests { get; set; }

    [JsonProperty("isDeleted")]
    public bool IsDeleted { get; set; }

    [JsonProperty("isEkd")]
    public bool IsEkd { get; set; }

    [JsonProperty("isERestoration")]
    public bool IsERestoration { get; set; }

    [JsonProperty("isImportVtm")]
    public bool IsImportVtm { get; set; }

    [JsonProperty("packId")]
    public long PackId { get; set; }

    [JsonProperty("pack")]
    public PackDto Pack { get; set; }

    /// <summary>
    /// PackType reuses the GoodFlag enum, the same type PackProcessedDto uses for its GoodFlag.
    /// </summary>
    [JsonProperty("packType")]
    public GoodFlag PackType { get; set; }

    [JsonProperty("packQuantity")]
    public decimal PackQuantity { get; set; }

    [JsonProperty("packFactor")]
    public decimal PackFactor { get; set; }

    [JsonProperty("onlineProperties")]
    public OnlinePropertiesDto OnlineProperties { get; set; }

    [JsonProperty("createdBy")]
    public long CreatedBy { get; set; }

    /// <summary>
    /// A missing DateOfCreation becomes default(DateTimeOffset), while the nullable
    /// DateOfModification stays null when absent.
    /// </summary>
    [JsonProperty("dateOfCreation")]
    public DateTimeOffset DateOfCreation { get; set; }

    [JsonProperty("lastModifiedBy")]
    public long LastModifiedBy { get; set; }

    [JsonProperty("dateOfModification")]
    public DateTimeOffset? DateOfModification { get; set; }
}
