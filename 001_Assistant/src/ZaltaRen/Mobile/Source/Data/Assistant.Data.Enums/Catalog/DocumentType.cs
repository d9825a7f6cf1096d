/*
 * Lists document types by explicit numeric codes, so member order does not set their values.
 * Changing a number changes the code that every stored or exchanged value maps to.
 */
using System.ComponentModel;

namespace Assistant.Data.Enums.Catalog;

public enum DocumentType
{
    None = 0,

    [Description("DocumentTypeSaleText")]
    Sale = 8101,
    
    [Description("DocumentTypeInvoiceText")]
    Invoice = 5001,
    
    [Description("DocumentTypeOrderText")]
    Order = 7001,
    
    [Description("DocumentTypePriceLabelText")]
    PriceLabel = 10201, // price tag
    
    [Description("DocumentTypeTransportText")]
    Transport = 12001,

    /// <summary>
    /// Has no Description, unlike the other named types, so any lookup of its display text finds no
    /// attribute.
    /// </summary>
    OnlineOrder = 11111
}
