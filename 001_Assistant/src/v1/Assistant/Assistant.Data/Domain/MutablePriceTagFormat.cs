/*
 * Realm-persisted price tag format tied to a product by the indexed ProductId, with a Guid key and
 * an optional format type.
 */
using System;
using Realms;

namespace Assistant.Data.Domain
{
    public class MutablePriceTagFormat : RealmObject
    {
        [PrimaryKey]
        
        public Guid Id { get; set; }

        public long? FormatTypeId { get; set; }

        [Indexed]
        public long ProductId { get; set; }

        public string Name { get; set; }

        public int Quantity { get; set; }
    }
}
