/*
 * Gives the shipment level of a document: none, part or full.
 */
namespace Assistant.Data.Enums.Catalog;

public enum DocumentShippedState
{
    None = 0,
    Part = 1,
    Full = 2,
}
