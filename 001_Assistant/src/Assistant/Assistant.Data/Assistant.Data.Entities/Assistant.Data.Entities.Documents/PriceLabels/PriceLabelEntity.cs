/*
 * Carries a price label document as fixed data: identity, number and amounts, department, parent
 * and author links, dates, contact strings, an optional label format, the document state with its
 * quick actions, a quantity and the price tag items. Type is always PriceLabel, and Id comes from
 * the documentId argument. Properties are set once, but Items and DocumentState keep the caller's
 * references. Changes made to those objects, or to the items' selected formats, show through this
 * entity.
 */
using System;
using System.Collections.Generic;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Entities.Documents.Sales;

namespace Assistant.Data.Entities.Documents.PriceLabels;

public class PriceLabelEntity(
    long documentId,
    string name,
    long number,
    string basis,
    int? statusId,
    decimal amount,
    decimal amountNds,
    long? departmentId,
    string? departmentName,
    long? parentId,
    string parentName,
    long? authorId,
    string? authorName,
    DateTimeOffset dateOfCreation,
    string managerName,
    string marketPhones,
    DateTimeOffset? expected,
    PriceTagFormatEntity? priceLabelType,
    DocumentStateEntity<ActionType> documentState,
    long quantity,
    IList<MutablePriceTagEntity> items) : IDocumentItemEntity<ActionType>
{
    public DocumentType Type => DocumentType.PriceLabel;

    /// <summary>
    /// Items is the caller's list itself, not a copy, so adding or removing entries there changes
    /// this document.
    /// </summary>
    public IList<MutablePriceTagEntity> Items { get; } = items;

    public long Id { get; } = documentId;

    public string Name { get; } = name;

    public long Number { get; } = number;

    public string Basis { get; } = basis;

    public int? StatusId { get; } = statusId;

    public decimal Amount { get; } = amount;

    public decimal AmountNds { get; } = amountNds;

    public long? DepartmentId { get; } = departmentId;

    public string? DepartmentName { get; } = departmentName;

    public long? ParentId { get; } = parentId;

    public string ParentName { get; } = parentName;

    public long? AuthorId { get; } = authorId;

    public string? AuthorName { get; } = authorName;

    public DateTimeOffset DateOfCreation { get; } = dateOfCreation;

    public string ManagerName { get; } = managerName;

    public string MarketPhones { get; } = marketPhones;

    public DateTimeOffset? Expected { get; } = expected;

    public PriceTagFormatEntity? PriceLabelType { get; } = priceLabelType;

    public DocumentStateEntity<ActionType> DocumentState { get; } = documentState;

    public long Quantity { get; } = quantity;
}
