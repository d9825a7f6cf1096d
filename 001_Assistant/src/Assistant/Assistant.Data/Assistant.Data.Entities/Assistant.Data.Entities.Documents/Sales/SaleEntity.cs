/*
 * Extends the trade document base with sale data: a check code, client name and phone, and a card
 * number. Type reports Sale. Clone copies the sale with new item objects.
 */
using System;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Documents.ContextActions;
using System.Collections.Generic;
using System.Linq;

namespace Assistant.Data.Entities.Documents.Sales;

/// <summary>
/// Unlike the other trade documents, barcode comes after dateOfCreation here, yet it is forwarded
/// to the base in its usual slot.
/// </summary>
public class SaleEntity(
    long documentId,
    string name,
    long number,
    string basis,
    DocumentStateEntity<ActionType> documentState,
    decimal amount,
    decimal amountNds,
    decimal totalDiscount,
    long? departmentId,
    string departmentName,
    long? parentId,
    string parentName,
    long? authorId,
    string? authorName,
    DateTimeOffset dateOfCreation,
    string barcode,
    string? checkCode,
    string? clientName,
    string? clientPhone,
    long? jallarixCardNumber,
    IList<IMutableProductEntity> items) : BaseTradeDocumentEntity(documentId, name, number, basis, barcode, documentState, amount, amountNds, totalDiscount, departmentId, departmentName, parentId, parentName, authorId, authorName, dateOfCreation, items), IClientInfoEntity
{
    public string? ClientName { get; } = clientName;

    public string? ClientPhone { get; } = clientPhone;

    public string? CheckCode { get; } = checkCode;

    public long? JallarixCardNumber { get; } = jallarixCardNumber;

    public override DocumentType Type => DocumentType.Sale;

    public override BaseTradeDocumentEntity Clone()
    {
        // Each item is rebuilt as a new MutableProductEntity tied to this sale's Id, keeping its
        // NDS type, NDS value, request flag and quantity.
        var clonedItems = Items
            .Select(item => new MutableProductEntity(item, item.NdsTypeId, item.NdsValue, item.IsForRequest, item.Quantity, Id))
            .Cast<IMutableProductEntity>()
            .ToList();

        // Barcode is passed after DateOfCreation to match this constructor's order. Swapping it
        // with a neighbouring string argument would still compile.
        return new SaleEntity(
            Id,
            Name,
            Number,
            Basis,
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
            Barcode,
            CheckCode,
            ClientName,
            ClientPhone,
            JallarixCardNumber,
            clonedItems);
    }
}
