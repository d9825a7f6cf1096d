/*
 * Realm-persisted price tag for a product, keyed by a Guid and found through the indexed
 * ProductId.
 */
using System;
using RENRILIO.Extensions;
using Realms;
using Assistant.Data.Enums;

namespace Assistant.Data.Domain
{
    public class MutablePriceTag : RealmObject
    {
        private string GoodTypeString { get; set; }

        [PrimaryKey]
        
        public Guid Id { get; set; }

        [Indexed]
        public long ProductId { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public string BarCode { get; set; }

        public string VendorCode { get; set; }

        public string Unit { get; set; }

        public string PreviewPicture { get; set; }

        /// <summary>
        /// Realm skips this wrapper: reads parse the private GoodTypeString with ToEnum, and writes
        /// store the enum member's name through ToString.
        /// </summary>
        [Ignored]
        public GoodType GoodType
        {
            get => GoodTypeString.ToEnum<GoodType>();
            set => GoodTypeString = value.ToString();
        }
    }
}
