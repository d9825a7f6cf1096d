/*
 * Mutable document filter holding type and state lists, an author choice, an optional date range,
 * an amount range and a sort. The amount bounds are non-nullable and default to 0, and unset lists
 * stay null.
 */
using System;
using System.Collections.Generic;
using Assistant.Data.Enums.Catalog;

namespace Assistant.Data.Entities.Documents.Catalog
{
    public class FilterEntity
    {
        public IList<DocumentType> Types { get; set; }
        
        public IList<DocumentCompositeState> States { get; set; }
        
        public Author AuthorType { get; set; }
        
        public DateTime? DateFrom { get; set; }
        
        public DateTime? DateTo { get; set; }
        
        public decimal AmountFrom { get; set; }
        
        public decimal AmountTo { get; set; }
        
        public SortEntity Sort { get; set; }
    }
}
