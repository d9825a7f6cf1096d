/*
 * Price label document as read from JSON: header data (number, basis, status, amounts), optional
 * market, company, store, department, parent, author and country references with their display
 * names, print settings, lock and state objects, and the label lines in Items. Most reference ids
 * are nullable and paired with a name string, so a missing reference leaves the id null and the
 * name null. Type information arrives three ways (PricelabelTypeId, PricelabelFormatId and the
 * nested PricelabelType object), and nothing here keeps them consistent.
 */
using Assistant.Data.Dtos.Assortment.PriceLabels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Assistant.Data.Dtos.Documents.PriceLabels;

public class PriceLabelDto
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("number")]
    public long Number { get; set; }

    [JsonProperty("basis")]
    public string Basis { get; set; }

    /// <summary>
    /// Nullable, so an absent status stays null rather than 0.
    /// </summary>
    [JsonProperty("statusId")]
    public int? StatusId { get; set; }

    /// <summary>
    /// Both amounts are non-nullable decimals and read as 0 when the key is missing.
    /// </summary>
    [JsonProperty("amount")]
    public decimal Amount { get; set; }

    [JsonProperty("amountNds")]
    public decimal AmountNds { get; set; }

    [JsonProperty("marketId")]
    public long? MarketId { get; set; }

    [JsonProperty("marketName")]
    public string MarketName { get; set; }

    [JsonProperty("companyId")]
    public long? CompanyId { get; set; }

    [JsonProperty("companyName")]
    public string CompanyName { get; set; }

    [JsonProperty("storeId")]
    public long? StoreId { get; set; }

    [JsonProperty("storeName")]
    public string StoreName { get; set; }

    [JsonProperty("departmentId")]
    public long? DepartmentId { get; set; }

    [JsonProperty("departmentName")]
    public string DepartmentName { get; set; }

    [JsonProperty("parentId")]
    public long? ParentId { get; set; }

    [JsonProperty("parentName")]
    public string ParentName { get; set; }

    [JsonProperty("authorId")]
    public long? AuthorId { get; set; }

    [JsonProperty("authorName")]
    public string AuthorName { get; set; }

    /// <summary>
    /// Non-nullable, so a missing date becomes DateTimeOffset.MinValue.
    /// </summary>
    [JsonProperty("dateOfCreation")]
    public DateTimeOffset DateOfCreation { get; set; }

    /// <summary>
    /// Required long here, unlike the nullable PricelabelFormatId below.
    /// </summary>
    [JsonProperty("pricelabelTypeId")]
    public long PricelabelTypeId { get; set; }

    [JsonProperty("pricelabelId")]
    public long PricelabelId { get; set; }

    /// <summary>
    /// Key is the short "cnt"; stored as long, while create requests send counts as int.
    /// </summary>
    [JsonProperty("cnt")]
    public long Cnt { get; set; }

    [JsonProperty("isWithRest")]
    public bool IsWithRest { get; set; }

    [JsonProperty("headerText")]
    public string HeaderText { get; set; }

    [JsonProperty("countryId")]
    public long? CountryId { get; set; }

    [JsonProperty("countryName")]
    public string CountryName { get; set; }

    [JsonProperty("fdepId")]
    public long? FdepId { get; set; }

    [JsonProperty("pricelabelFormatId")]
    public long? PricelabelFormatId { get; set; }

    [JsonProperty("filterId")]
    public long? FilterId { get; set; }

    /// <summary>
    /// Int with default 0 when absent.
    /// </summary>
    [JsonProperty("printday")]
    public int Printday { get; set; }

    [JsonProperty("isIzc")]
    public bool IsIzc { get; set; }

    /// <summary>
    /// State and lock are nested objects that stay null when their keys are missing.
    /// </summary>
    [JsonProperty("documentState")]
    public DocumentStateDto DocumentState { get; set; }

    [JsonProperty("documentLock")]
    public DocumentLockDto DocumentLock { get; set; }

    [JsonProperty("items")]
    public IList<PriceLabelItemDto> Items { get; set; }

    /// <summary>
    /// Holds a PriceLabelFormatDto despite the "pricelabelType" key.
    /// </summary>
    [JsonProperty("pricelabelType")]
    public PriceLabelFormatDto PricelabelType { get; set; }
}
