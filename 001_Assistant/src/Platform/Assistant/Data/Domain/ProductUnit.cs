/*
 * Product unit stored in Realm and keyed by Id. The DoNotNotify attributes keep PropertyChanged
 * from adding change notifications to the stored properties.
 */
using System;
using Assistant.Data.Enums;
using RENRILIO.Extensions;
using PropertyChanged;
using Realms;

namespace Assistant.Data.Domain
{
    /// <summary>
    /// Agnostic copy of <see cref="Entities.Goods.ProductUnit"/>
    /// </summary>
    public class ProductUnit : RealmObject
    {
        [DoNotNotify]
        private string GoodFlagString { get; set; }

        [PrimaryKey]
        [DoNotNotify]
        public Guid Id { get; set; }

        [DoNotNotify]
        public long UnitId { get; set; }

        [DoNotNotify]
        public string Name { get; set; }

        [DoNotNotify]
        public bool IsInteger { get; set; }

        /// <summary>
        /// Realm does not store this enum property; the value is kept as text in GoodFlagString and
        /// parsed back with ToEnum on every read.
        /// </summary>
        [Ignored]
        public GoodFlag GoodFlag
        {
            get => GoodFlagString.ToEnum<GoodFlag>();
            set => GoodFlagString = value.ToString();
        }

        [DoNotNotify]
        public decimal PackQuantity { get; set; }

        [DoNotNotify]
        public decimal PackFactor { get; set; }
    }
}
