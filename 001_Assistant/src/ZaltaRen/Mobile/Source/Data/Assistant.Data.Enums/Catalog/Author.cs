/*
 * Filters items by author: all, my own, or not my own.
 */
using System.ComponentModel;

namespace Assistant.Data.Enums.Catalog;

public enum Author
{
    [Description("AuthorAll")]
    All,

    [Description("AuthorMy")]
    My,

    [Description("AuthorNotMy")]
    NotMy
}
