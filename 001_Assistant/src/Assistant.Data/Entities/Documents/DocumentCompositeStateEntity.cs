/*
 * Immutable snapshot of a document's paid and shipped states, three flags and a composite status,
 * all fixed in the constructor with nothing derived from one another.
 */
using Assistant.Data.Enums.Catalog;

namespace Assistant.Data.Entities.Documents
{
    public class DocumentCompositeStateEntity
    {
        /// <summary>
        /// Stores each argument as given; CompositeStatus comes from the caller and is not computed
        /// from Paid, Shipped or the flags.
        /// </summary>
        public DocumentCompositeStateEntity(
            DocumentPaidState paid, 
            DocumentShippedState shipped, 
            bool isRolled, 
            bool isDeleted, 
            bool isVpl, 
            DocumentCompositeState compositeStatus)
        {
            Paid = paid;
            Shipped = shipped;
            IsRolled = isRolled;
            IsDeleted = isDeleted;
            IsVpl = isVpl;
            CompositeStatus = compositeStatus;
        }

        public DocumentPaidState Paid { get; }

        public DocumentShippedState Shipped { get; }

        public bool IsRolled { get; }
        
        public bool IsDeleted { get; }
        
        public bool IsVpl { get; }
        
        public DocumentCompositeState CompositeStatus { get; }
    }
}
