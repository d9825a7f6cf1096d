/*
 * Realm-persisted product record keyed by a Guid, with ProductId and UnitId indexed for lookups.
 * Realm does not store the GoodFlag and GoodType enum properties directly. It saves private string
 * copies, and the public wrappers convert between the strings and the enums.
 */
using System;
using RENRILIO.Extensions;
using Realms;
using Assistant.Data.Enums;

namespace Assistant.Data.Domain
{
    public class MutableProduct : RealmObject
    {
        /// <summary>
        /// Holds the GoodFlag member name as text. Because it is private, code reaches it only
        /// through the GoodFlag wrapper below.
        /// </summary>
        private string GoodFlagString { get; set; }

        private string GoodTypeString { get; set; }

        [PrimaryKey]
        
        public Guid Id { get; set; }

        [Indexed]
        public long ProductId { get; set; }

        [Indexed]
        public Guid UnitId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Price, OldPrice and Rest are nullable, so code that reads them must handle absent
        /// values.
        /// </summary>
        public decimal? Price { get; set; }

        public decimal? OldPrice { get; set; }

        public string BarCode { get; set; }

        public string VendorCode { get; set; }

        public decimal? Rest { get; set; }

        public bool IsRestsIgnored { get; set; }

        [Ignored]
        public GoodFlag GoodFlag
        {
            get => GoodFlagString.ToEnum<GoodFlag>();
            set => GoodFlagString = value.ToString();
        }

        [Ignored]
        public GoodType GoodType
        {
            get => GoodTypeString.ToEnum<GoodType>();
            set => GoodTypeString = value.ToString();
        }

        public decimal Quantity { get; set; }

        public string PreviewPicture { get; set; }

        public bool IsForRequest { get; set; }

        public long NdsTypeId { get; set; }

        public decimal NdsValue { get; set; }
    }
}
