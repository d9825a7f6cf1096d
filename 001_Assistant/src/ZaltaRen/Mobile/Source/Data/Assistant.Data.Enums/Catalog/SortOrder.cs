/*
 * Lists the sort directions. The attribute holds the text ASC or DESC.
 */
using Assistant.Attributes;

namespace Assistant.Data.Enums.Catalog;

public enum SortOrder
{
    [DescriptionAsString("ASC")]
    Asc,
    
    [DescriptionAsString("DESC")]
    Desc
}
