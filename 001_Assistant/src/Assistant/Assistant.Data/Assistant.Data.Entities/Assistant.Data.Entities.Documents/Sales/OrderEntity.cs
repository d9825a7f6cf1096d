/*
 * Extends the trade document base with order data: client name and phone, a shipment date with a
 * separate flag telling whether it was set, the paid amount and percent, and the market and store.
 * Type reports Order. Clone returns an order with equal fields but freshly built items.
 */
using System;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Enums.Catalog;
using Assistant.ViewModel.Documents.ContextActions;
using System.Collections.Generic;
using System.Linq;

namespace Assistant.Data.Entities.Documents.Sales;

public class OrderEntity(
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
    string? clientName,
    string? clientPhone,
    DateTimeOffset dateOfCreation,
    DateTimeOffset? shipmentDate,
    bool isShipmentDateSet,
    decimal paidAmount,
    decimal paidPercent,
    long? marketId,
    string? marketName,
    long? storeId,
    string storeName,
    IList<IMutableProductEntity> items) : BaseTradeDocumentEntity(documentId, name, number, basis, barcode, documentState, amount, amountNds, totalDiscount, departmentId, departmentName, parentId, parentName, authorId, authorName, dateOfCreation, items), IClientInfoEntity
{
    public string? ClientName { get; } = clientName;

    public string? ClientPhone { get; } = clientPhone;

    public DateTimeOffset? ShipmentDate { get; } = shipmentDate;

    /// <summary>
    /// IsShipmentDateSet is stored as given, independent of whether ShipmentDate holds a value.
    /// Nothing here keeps the two in step.
    /// </summary>
    public bool IsShipmentDateSet { get; } = isShipmentDateSet;

    public decimal PaidAmount { get; } = paidAmount;

    /// <summary>
    /// PaidPercent is taken as given and is not derived from PaidAmount and TotalPrice here.
    /// </summary>
    public decimal PaidPercent { get; } = paidPercent;

    public long? MarketId { get; } = marketId;

    public string? MarketName { get; } = marketName;

    public override DocumentType Type => DocumentType.Order;

    public long? StoreId { get; } = storeId;

    public string StoreName { get; } = storeName;

    public override BaseTradeDocumentEntity Clone()
    {
        // Rebuilds every item as a new MutableProductEntity bound to this order's Id, carrying
        // over the NDS type, NDS value, request flag and quantity.
        var clonedItems = Items
            .Select(item => new MutableProductEntity(item, item.NdsTypeId, item.NdsValue, item.IsForRequest, item.Quantity, Id))
            .Cast<IMutableProductEntity>()
            .ToList();

        // Client name and phone sit before DateOfCreation in the constructor, so the positional
        // order here must match it. DocumentState is shared with the original.
        return new OrderEntity(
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
            ClientName,
            ClientPhone,
            DateOfCreation,
            ShipmentDate,
            IsShipmentDateSet,
            PaidAmount,
            PaidPercent,
            MarketId,
            MarketName,
            StoreId,
            StoreName,
            clonedItems);
    }
}
