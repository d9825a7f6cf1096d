/*
 * Immutable reserve record that links a good to a document by id and name. It also holds the
 * reserved quantity and a creation moment kept as DateTimeOffset, so its offset is preserved.
 */
using System;

namespace Assistant.Data.Entities.Assortment.Goods
{
    public class ProductReservesEntity
    {
        public ProductReservesEntity(long goodId, long docId, string docName, decimal quantity, DateTimeOffset created)
        {
            GoodId = goodId;
            DocId = docId;
            DocName = docName;
            Quantity = quantity;
            Created = created;
        }

        public long GoodId { get; }
        
        public long DocId { get; }
        
        public string DocName { get; }
        
        public decimal Quantity { get; }
        
        public DateTimeOffset Created { get; }
    }
}
