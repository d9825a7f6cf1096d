/*
 * Extends the trade document base with invoice data: the agent, its tax identifiers, phones, the
 * market and a card number. Type reports Invoice. Clone produces an invoice with the same field
 * values but a new list of new MutableProductEntity items.
 */
using System;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Documents.ContextActions;
using System.Collections.Generic;
using System.Linq;

namespace Assistant.Data.Entities.Documents.Sales;

public class InvoiceEntity(
    long documentId,
    string name,
    long number,
    string basis,
    string barcode,
    DocumentStateEntity<ActionType> documentState,
    decimal amount,
    decimal amountNds,
    decimal totalDiscount,
    long? departmentId,
    string? departmentName,
    long? parentId,
    string? parentName,
    long? authorId,
    string? authorName,
    DateTimeOffset dateOfCreation,
    long? agentId,
    string agentTitle,
    string inn,
    string edrpou,
    IReadOnlyList<string> phones,
    long? marketId,
    string marketName,
    long? jallarixCardNumber,
    IList<IMutableProductEntity> items) : BaseTradeDocumentEntity(documentId, name, number, basis, barcode, documentState, amount, amountNds, totalDiscount, departmentId, departmentName, parentId, parentName, authorId, authorName, dateOfCreation, items)
{
    public long? AgentId { get; } = agentId;

    public string AgentTitle { get; } = agentTitle;

    public string Inn { get; } = inn;

    public string Edrpou { get; } = edrpou;

    public IReadOnlyList<string> Phones { get; } = phones;

    public long? MarketId { get; } = marketId;

    public string MarketName { get; } = marketName;

    public long? JallarixCardNumber { get; } = jallarixCardNumber;

    public override DocumentType Type => DocumentType.Invoice;

    public override BaseTradeDocumentEntity Clone()
    {
        // Each item becomes a new MutableProductEntity built from the item with its NDS type, NDS
        // value, request flag and quantity, tied to this document's Id. An empty Items yields an
        // empty list.
        var clonedItems = Items
            .Select(item => new MutableProductEntity(item, item.NdsTypeId, item.NdsValue, item.IsForRequest, item.Quantity, Id))
            .Cast<IMutableProductEntity>()
            .ToList();

        // The arguments are positional, and several neighbours share a type, so their order must
        // track the constructor exactly. DocumentState and Phones are passed by reference and stay
        // shared with the original.
        return new InvoiceEntity(
            Id,
            Name,
            Number,
            Basis,
            Barcode,
            DocumentState,
            TotalPrice,
            TotalPriceWithNds,
            TotalDiscount,
            DepartmentId,
            DepartmentName,
            ParentId,
            ParentName,
            AuthorId,
            AuthorName,
            DateOfCreation,
            AgentId,
            AgentTitle,
            Inn,
            Edrpou,
            Phones,
            MarketId,
            MarketName,
            JallarixCardNumber,
            clonedItems);
    }
}
