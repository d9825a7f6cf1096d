/*
 * Lists the sort fields. The attribute holds the field name string for each one.
 */
using Assistant.Attributes;

namespace Assistant.Data.Enums.Catalog;

public enum SortBy
{
    None,

    [DescriptionAsString("DateOfCreation")]
    Created,
    
    [DescriptionAsString("AmountNds")]
    Amount
}
