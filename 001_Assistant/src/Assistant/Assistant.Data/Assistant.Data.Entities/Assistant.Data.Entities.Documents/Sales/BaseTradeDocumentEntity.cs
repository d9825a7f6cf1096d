/*
 * Holds the fields shared by the order, invoice and sale documents. Subclasses supply the fixed
 * Type and a Clone that rebuilds the document with new item objects. All properties are set once
 * through the primary constructor.
 */
using Assistant.ViewModel.Documents.ContextActions;
using System;
using System.Collections.Generic;
using Assistant.Data.Enums.Catalog;

namespace Assistant.Data.Entities.Documents.Sales;

public abstract class BaseTradeDocumentEntity(
    long id,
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
    IList<IMutableProductEntity> items) : IBaseDocumentEntity, IDocumentItemEntity<ActionType>
{
    public abstract DocumentType Type { get; }

    /// <summary>
    /// Subclasses return a new instance of their own type with each item rebuilt, while other
    /// references such as DocumentState stay shared.
    /// </summary>
    public abstract BaseTradeDocumentEntity Clone();

    public long Id { get; } = id;

    public string Name { get; } = name;

    public long Number { get; } = number;

    public string Basis { get; } = basis;

    public string Barcode { get; } = barcode;

    public DocumentStateEntity<ActionType> DocumentState { get; } = documentState;

    public long? DepartmentId { get; } = departmentId;

    public string? DepartmentName { get; } = departmentName;

    public long? ParentId { get; } = parentId;

    public string? ParentName { get; } = parentName;

    public long? AuthorId { get; } = authorId;

    public string? AuthorName { get; } = authorName;

    /// <summary>
    /// TotalPrice and TotalPriceWithNds come from the amount and amountNds arguments. Nothing here
    /// recomputes them from Items.
    /// </summary>
    public decimal TotalPrice { get; } = amount;

    public decimal TotalPriceWithNds { get; } = amountNds;

    public decimal TotalDiscount { get; } = totalDiscount;

    public DateTimeOffset DateOfCreation { get; } = dateOfCreation;

    /// <summary>
    /// The caller's list is kept as is, so Clone is the way to get an item list independent of the
    /// original.
    /// </summary>
    public IList<IMutableProductEntity> Items { get; } = items;
}
