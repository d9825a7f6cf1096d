/*
 * Gives the payment level of a document: none, part or full.
 */
namespace Assistant.Data.Enums.Catalog;

public enum DocumentPaidState
{
    None = 0,
    Part = 1,
    Full = 2,
}
