/*
 * Defines Newtonsoft.Json data-transfer shapes for sales documents: an invoice with its lines and
 * a nested agent, and an order with its lines and a customer block. JsonProperty binds each
 * property to a fixed JSON key, so the keys, not the C# names, form the wire contract and must
 * stay as they are when a property is renamed. InvoiceDto and OrderDto extend BaseDocumentDto, and
 * InvoiceItemDto extends BaseDocumentItemDto, so their JSON also carries the members of those
 * bases. Nullable value types accept an absent or null value. Plain value types fall back to 0 or
 * false when a key is absent.
 */
using Newtonsoft.Json;

namespace Assistant.Data.Dtos.Documents.Sales;

/// <summary>
/// Nested in InvoiceDto under the key agent and kept apart from the invoice's flat agent fields
/// such as agentInn and agentPhones; nothing links the two, so changing one does not update the
/// other.
/// </summary>
public class DocumentAgentDto
{
    /// <summary>
    /// Non-nullable long: a missing key leaves 0, and a JSON null makes Newtonsoft throw during
    /// deserialization instead of leaving the value empty.
    /// </summary>
    [JsonProperty("potamusAgentId")] public long PotamusAgentId { get; set; }
    [JsonProperty("title")] public string Title { get; set; }
    [JsonProperty("inn")] public string Inn { get; set; }
    [JsonProperty("edrpou")] public string Edrpou { get; set; }
    /// <summary>
    /// A JSON array of strings, whereas InvoiceDto.AgentPhones holds phones as one string; with no
    /// initializer this stays null when the key is absent.
    /// </summary>
    [JsonProperty("phones")] public IReadOnlyList<string> Phones { get; set; }
}

/// <summary>
/// Flat invoice record with header, company, store, bank, agent, currency, tender and card fields
/// side by side, plus its lines in Items and a nested Agent. Identifiers are mostly nullable longs,
/// while amounts, flags and counters are non-nullable, so those read as 0 or false when the JSON
/// omits them.
/// </summary>
public class InvoiceDto : BaseDocumentDto
{
    [JsonProperty("statusId")] public int? StatusId { get; set; }
    [JsonProperty("marketId")] public long? MarketId { get; set; }
    [JsonProperty("marketName")] public string MarketName { get; set; }
    [JsonProperty("companyId")] public long? CompanyId { get; set; }
    [JsonProperty("companyName")] public string CompanyName { get; set; }
    [JsonProperty("storeId")] public long? StoreId { get; set; }
    [JsonProperty("storeName")] public string StoreName { get; set; }
    [JsonProperty("infoMessage")] public string InfoMessage { get; set; }
    [JsonProperty("companyAddress")] public string CompanyAddress { get; set; }
    [JsonProperty("storeAddress")] public string StoreAddress { get; set; }
    [JsonProperty("storePhones")] public string StorePhones { get; set; }
    [JsonProperty("iban")] public string Iban { get; set; }
    [JsonProperty("bankName")] public string BankName { get; set; }
    [JsonProperty("agreementType")] public string AgreementType { get; set; }
    [JsonProperty("okpo")] public string Okpo { get; set; }
    /// <summary>
    /// This key is separate from agentInn below and from Agent.Inn; all three are independent
    /// values that nothing here keeps in step.
    /// </summary>
    [JsonProperty("inn")] public string Inn { get; set; }
    [JsonProperty("nds")] public string Nds { get; set; }
    [JsonProperty("billId")] public long? BillId { get; set; }
    [JsonProperty("accountId")] public long? AccountId { get; set; }
    /// <summary>
    /// Plain int: an absent key gives 0, while a JSON null fails deserialization.
    /// </summary>
    [JsonProperty("reserveTime")] public int ReserveTime { get; set; }
    /// <summary>
    /// decimal keeps a JSON number's decimal digits exactly, so 10.10 stays 10.10 rather than
    /// becoming a binary approximation as it would in the double fields of DeliveryCostDto.
    /// </summary>
    [JsonProperty("amount2")] public decimal Amount2 { get; set; }
    [JsonProperty("amount2Nds")] public decimal Amount2Nds { get; set; }
    [JsonProperty("hasLetters")] public bool HasLetters { get; set; }
    [JsonProperty("creditName")] public string CreditName { get; set; }
    [JsonProperty("creditPassport")] public string CreditPassport { get; set; }
    [JsonProperty("docTypeId")] public long? DocTypeId { get; set; }
    [JsonProperty("isUnload")] public bool IsUnload { get; set; }
    [JsonProperty("specialType")] public string SpecialType { get; set; }
    [JsonProperty("dispatched")] public int Dispatched { get; set; }
    [JsonProperty("ident")] public string Ident { get; set; }
    [JsonProperty("statusOld")] public int StatusOld { get; set; }
    [JsonProperty("deletedOld")] public int DeletedOld { get; set; }
    [JsonProperty("descriptor")] public string Descriptor { get; set; }
    [JsonProperty("documentYear")] public int DocumentYear { get; set; }
    [JsonProperty("marketPhones")] public string MarketPhones { get; set; }
    [JsonProperty("agentInn")] public string AgentInn { get; set; }
    [JsonProperty("agentAddress")] public string AgentAddress { get; set; }
    [JsonProperty("agentPhones")] public string AgentPhones { get; set; }
    [JsonProperty("agentAccount")] public string AgentAccount { get; set; }
    [JsonProperty("agentBankName")] public string AgentBankName { get; set; }
    [JsonProperty("agentBankMfo")] public string AgentBankMfo { get; set; }
    [JsonProperty("agentBankCity")] public string AgentBankCity { get; set; }
    [JsonProperty("accountName")] public string AccountName { get; set; }
    [JsonProperty("companyAccount")] public string CompanyAccount { get; set; }
    [JsonProperty("bankMfo")] public string BankMfo { get; set; }
    [JsonProperty("bankPdv")] public string BankPdv { get; set; }
    [JsonProperty("agentOkpo")] public string AgentOkpo { get; set; }
    [JsonProperty("caption")] public string Caption { get; set; }
    [JsonProperty("companyAccountNew")] public string CompanyAccountNew { get; set; }
    [JsonProperty("bankNameNew")] public string BankNameNew { get; set; }
    [JsonProperty("mfoNew")] public string MfoNew { get; set; }
    [JsonProperty("commentExpired")] public string CommentExpired { get; set; }
    [JsonProperty("isShowSecond")] public bool IsShowSecond { get; set; }
    [JsonProperty("retailinvoiceTypeId")] public long? RetailinvoiceTypeId { get; set; }
    [JsonProperty("basisRt")] public string BasisRt { get; set; }
    [JsonProperty("isForExport")] public bool IsForExport { get; set; }
    [JsonProperty("destMarketId")] public long? DestMarketId { get; set; }
    [JsonProperty("destMarketName")] public string DestMarketName { get; set; }
    [JsonProperty("taxAgreementId")] public long? TaxAgreementId { get; set; }
    [JsonProperty("kpp")] public string Kpp { get; set; }
    [JsonProperty("currencyCode")] public string CurrencyCode { get; set; }
    [JsonProperty("currencyName")] public string CurrencyName { get; set; }
    [JsonProperty("companyKik")] public string CompanyKik { get; set; }
    [JsonProperty("companyKorr")] public string CompanyKorr { get; set; }
    [JsonProperty("agentKpp")] public string AgentKpp { get; set; }
    [JsonProperty("companyTaxRate")] public string CompanyTaxRate { get; set; }
    [JsonProperty("invoiceCurrencyId")] public long? InvoiceCurrencyId { get; set; }
    /// <summary>
    /// Non-nullable decimal, so an invoice whose JSON has no rate gets 0, not 1; multiplying an
    /// amount of 100 by it then yields 0.
    /// </summary>
    [JsonProperty("invoiceCurrencyRate")] public decimal InvoiceCurrencyRate { get; set; }
    [JsonProperty("autoNumber")] public string AutoNumber { get; set; }
    [JsonProperty("outputPacks")] public string OutputPacks { get; set; }
    /// <summary>
    /// Held as text rather than bool, so callers must interpret the string themselves.
    /// </summary>
    [JsonProperty("isDocumentMainMarket")] public string IsDocumentMainMarket { get; set; }
    /// <summary>
    /// The JSON key is spelled exactly isByLogisitcs, so output uses that spelling; a key spelled
    /// any other way is not bound here and leaves this false.
    /// </summary>
    [JsonProperty("isByLogisitcs")] public bool IsByLogisitcs { get; set; }
    [JsonProperty("vplAmountNds")] public decimal VplAmountNds { get; set; }
    [JsonProperty("vplBallance")] public decimal VplBallance { get; set; }
    [JsonProperty("deliveryNds")] public decimal DeliveryNds { get; set; }
    [JsonProperty("tenderNumber")] public string TenderNumber { get; set; }
    [JsonProperty("tenderTypeId")] public long? TenderTypeId { get; set; }
    [JsonProperty("deliveryTypeId")] public long? DeliveryTypeId { get; set; }
    [JsonProperty("cardInfoMessage")] public string CardInfoMessage { get; set; }
    [JsonProperty("description")] public string Description { get; set; }
    /// <summary>
    /// Kept as a raw string; no date parsing happens here, so any format check falls to the caller.
    /// </summary>
    [JsonProperty("lastPayedDate")] public string LastPayedDate { get; set; }
    [JsonProperty("bankInn")] public string BankInn { get; set; }
    [JsonProperty("bankBik")] public string BankBik { get; set; }
    [JsonProperty("agentIban")] public string AgentIban { get; set; }
    [JsonProperty("overprovisionId")] public long? OverprovisionId { get; set; }
    [JsonProperty("overprovision")] public string Overprovision { get; set; }
    [JsonProperty("statusEdo")] public int StatusEdo { get; set; }
    [JsonProperty("contractXpId")] public long? ContractXpId { get; set; }
    [JsonProperty("contractXpInfo")] public string ContractXpInfo { get; set; }
    [JsonProperty("statusChk")] public int StatusChk { get; set; }
    [JsonProperty("cardId")] public long? CardId { get; set; }
    [JsonProperty("cardName")] public string CardName { get; set; }
    [JsonProperty("cardTypeId")] public long? CardTypeId { get; set; }
    [JsonProperty("cardPercent")] public decimal CardPercent { get; set; }
    /// <summary>
    /// With no initializer, this is null rather than an empty list when the key is absent, so check
    /// it for null before iterating.
    /// </summary>
    [JsonProperty("items")] public IList<InvoiceItemDto> Items { get; set; }
    /// <summary>
    /// Null when the JSON has no agent object.
    /// </summary>
    [JsonProperty("agent")] public DocumentAgentDto Agent { get; set; }
}

/// <summary>
/// One invoice line; the fields ending in New (quantityNew, priceNew, lineTotalNew, ndsNew) are
/// independent keys, and nothing in this class computes any of them from the others.
/// </summary>
public class InvoiceItemDto : BaseDocumentItemDto
{
    [JsonProperty("isForRequest")] public bool IsForRequest { get; set; }
    [JsonProperty("uktCode")] public string UktCode { get; set; }
    [JsonProperty("quantityNew")] public decimal QuantityNew { get; set; }
    [JsonProperty("priceNew")] public decimal PriceNew { get; set; }
    [JsonProperty("lineTotalNew")] public decimal LineTotalNew { get; set; }
    /// <summary>
    /// A plain long, while BillId below is nullable, so a line with no bill link still reports
    /// BillLineId as 0.
    /// </summary>
    [JsonProperty("billLineId")] public long BillLineId { get; set; }
    [JsonProperty("billId")] public long? BillId { get; set; }
    [JsonProperty("parentDiscount")] public decimal ParentDiscount { get; set; }
    [JsonProperty("ruSkkCode")] public int RuSkkCode { get; set; }
    [JsonProperty("ruActcizType")] public string RuActcizType { get; set; }
    /// <summary>
    /// The country appears under two separate keys, as this int and as the string ruCountryCode
    /// below, with no synchronisation between them.
    /// </summary>
    [JsonProperty("ruCountryCodeInt")] public int RuCountryCodeInt { get; set; }
    [JsonProperty("ruCountryCode")] public string RuCountryCode { get; set; }
    [JsonProperty("vmdCode")] public string VmdCode { get; set; }
    [JsonProperty("buyPriceNds")] public decimal BuyPriceNds { get; set; }
    [JsonProperty("deliveryNds")] public decimal DeliveryNds { get; set; }
    [JsonProperty("refused")] public decimal Refused { get; set; }
    [JsonProperty("ndsNew")] public decimal NdsNew { get; set; }
    [JsonProperty("goodTypeId")] public long? GoodTypeId { get; set; }
    [JsonProperty("isArticulCard")] public bool IsArticulCard { get; set; }
    [JsonProperty("basePrice")] public decimal BasePrice { get; set; }
    [JsonProperty("basePriceNds")] public decimal BasePriceNds { get; set; }
}

/// <summary>
/// Order record with header, manager, payment split, bonus, special-agent, credit and second-market
/// fields; like InvoiceDto it flattens related entities into pairs of id and name such as managerId
/// and managerName.
/// </summary>
public class OrderDto : BaseDocumentDto
{
    [JsonProperty("statusId")] public int? StatusId { get; set; }
    [JsonProperty("marketId")] public long? MarketId { get; set; }
    [JsonProperty("marketName")] public string MarketName { get; set; }
    [JsonProperty("companyId")] public long? CompanyId { get; set; }
    [JsonProperty("companyName")] public string CompanyName { get; set; }
    [JsonProperty("storeId")] public long? StoreId { get; set; }
    [JsonProperty("storeName")] public string StoreName { get; set; }
    [JsonProperty("managerName")] public string ManagerName { get; set; }
    [JsonProperty("marketAddress")] public string MarketAddress { get; set; }
    [JsonProperty("marketPhones")] public string MarketPhones { get; set; }
    /// <summary>
    /// Newtonsoft parses a JSON date string into this, keeping its offset, and leaves it null when
    /// the key is absent; IsExpectedSet is a separate flag and is not derived from whether this is
    /// null.
    /// </summary>
    [JsonProperty("expected")] public DateTimeOffset? Expected { get; set; }
    [JsonProperty("address")] public string Address { get; set; }
    [JsonProperty("book")] public string Book { get; set; }
    /// <summary>
    /// Written out under ordersbookId with a lowercase b, not ordersBookId; as a non-nullable long
    /// it reads 0 when the key is absent.
    /// </summary>
    [JsonProperty("ordersbookId")] public long OrdersBookId { get; set; }
    [JsonProperty("client")] public string Client { get; set; }
    [JsonProperty("kassa")] public string Kassa { get; set; }
    [JsonProperty("managerId")] public long? ManagerId { get; set; }
    [JsonProperty("paymentTypeId")] public long? PaymentTypeId { get; set; }
    [JsonProperty("phone")] public string Phone { get; set; }
    [JsonProperty("paidAmt")] public decimal PaidAmt { get; set; }
    [JsonProperty("paidPercent")] public decimal PaidPercent { get; set; }
    [JsonProperty("cashAmt")] public decimal CashAmt { get; set; }
    /// <summary>
    /// The property name differs from its key: it reads and writes creditAmt, so the wire format
    /// does not follow the C# spelling.
    /// </summary>
    [JsonProperty("creditAmt")] public decimal CreaditAmt { get; set; }
    [JsonProperty("cardAmt")] public decimal CardAmt { get; set; }
    [JsonProperty("isExpectedSet")] public bool IsExpectedSet { get; set; }
    [JsonProperty("bonusObtained")] public decimal BonusObtained { get; set; }
    [JsonProperty("bonusUsed")] public decimal BonusUsed { get; set; }
    [JsonProperty("usedAmountNds")] public decimal UsedAmountNds { get; set; }
    [JsonProperty("specialAgentId")] public long? SpecialAgentId { get; set; }
    [JsonProperty("specialAgentName")] public string SpecialAgentName { get; set; }
    [JsonProperty("agentClientContract")] public string AgentClientContract { get; set; }
    [JsonProperty("agentClientContractCreated")] public DateTimeOffset? AgentClientContractCreated { get; set; }
    [JsonProperty("specialAgentContractId")] public long? SpecialAgentContractId { get; set; }
    [JsonProperty("specialAgentContractName")] public string SpecialAgentContractName { get; set; }
    [JsonProperty("agentClientDescription")] public string AgentClientDescription { get; set; }
    [JsonProperty("agentManagerId")] public long? AgentManagerId { get; set; }
    [JsonProperty("agentManagerName")] public string AgentManagerName { get; set; }
    [JsonProperty("parentDefered")] public int ParentDefered { get; set; }
    [JsonProperty("taxOperationId")] public long? TaxOperationId { get; set; }
    [JsonProperty("paymentPart")] public string PaymentPart { get; set; }
    [JsonProperty("crmDiscountInfo")] public string CrmDiscountInfo { get; set; }
    [JsonProperty("crmDiscountTypeId")] public long? CrmDiscountTypeId { get; set; }
    [JsonProperty("market2Id")] public long? Market2Id { get; set; }
    [JsonProperty("market2Name")] public string Market2Name { get; set; }
    [JsonProperty("company2Id")] public long? Company2Id { get; set; }
    /// <summary>
    /// Held as a string rather than bool, so its value is whatever text the JSON carries.
    /// </summary>
    [JsonProperty("isManualReserve")] public string IsManualReserve { get; set; }
    [JsonProperty("creditProductId")] public long? CreditProductId { get; set; }
    [JsonProperty("creditBankId")] public long? CreditBankId { get; set; }
    [JsonProperty("creditProductName")] public string CreditProductName { get; set; }
    /// <summary>
    /// Null rather than empty when the items key is absent.
    /// </summary>
    [JsonProperty("items")] public IList<OrderItemDto> Items { get; set; }
    /// <summary>
    /// Catalog.DocumentCustomerDto resolves through the enclosing namespaces, i.e. a Catalog
    /// namespace under Assistant.Data.Dtos.Documents.Sales or one of its parents.
    /// </summary>
    [JsonProperty("documentCustomer")] public Catalog.DocumentCustomerDto DocumentCustomer { get; set; }
}
