/*
 * Describes a goods unit and turns counts into quantities according to its GoodFlag. The
 * constructor normalises the pack values once, and the two public methods rely on that. For Tile,
 * both PackFactor and PackQuantity are never zero, so the step division never divides by zero.
 */
using Assistant.Data.Enums;

namespace Assistant.Data.Entities.Assortment.Goods
{
    public class UnitEntity
    {
        public UnitEntity(long id, string name, bool isInteger, GoodFlag goodFlag, decimal packFactor, decimal packQuantity)
        {
            Id = id;
            Name = name;
            IsInteger = isInteger;
            GoodFlag = goodFlag;
            // GoodFlag must be assigned before these two calls, because they read the property
            // rather than the parameter.
            PackFactor = GetPackFactor(GoodFlag, packFactor);
            PackQuantity = GetPackQuantity(GoodFlag, packQuantity);
        }

        public long Id { get; }

        public string Name { get; }

        public bool IsInteger { get; }

        public GoodFlag GoodFlag { get; }

        public decimal PackQuantity { get; }

        public decimal PackFactor { get; }

        /// <summary>
        /// Tile returns PackFactor / PackQuantity, for example 1.44 / 8 = 0.18. Weight returns
        /// PackQuantity and Pieces returns 1. Any other flag, Laminate included, gives 0.
        /// </summary>
        public decimal GetMinQuantityStep()
        {
            switch (GoodFlag)
            {
                case GoodFlag.Tile:
                    return PackFactor / PackQuantity;
                case GoodFlag.Weight:
                    return PackQuantity;
                case GoodFlag.Pieces:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Weight returns PackQuantity whatever the count. Tile multiplies, for example 3 × 1.44 =
        /// 4.32. Every other flag returns the count itself.
        /// </summary>
        public decimal GetQuantity(int count)
        {
            switch (GoodFlag)
            {
                case GoodFlag.Weight:
                    return PackQuantity;
                case GoodFlag.Tile:
                    return count * PackFactor;
                default:
                    return count;
            }
        }

        /// <summary>
        /// Only Laminate and Tile turn a zero into 1; every other flag keeps the value, zero
        /// included.
        /// </summary>
        private static decimal GetPackFactor(GoodFlag goodFlag, decimal possiblePackFactor)
        {
            if (goodFlag == GoodFlag.Laminate || goodFlag == GoodFlag.Tile)
            {
                return possiblePackFactor == 0
                    ? 1
                    : possiblePackFactor;
            }

            return possiblePackFactor;
        }

        /// <summary>
        /// Only Tile turns a zero into 1. A Weight unit with PackQuantity 0 keeps 0, so both its
        /// step and its quantity are 0.
        /// </summary>
        private static decimal GetPackQuantity(GoodFlag goodFlag, decimal possiblePackQuantity)
        {
            if (goodFlag == GoodFlag.Tile)
            {
                return possiblePackQuantity == 0
                    ? 1
                    : possiblePackQuantity;
            }

            return possiblePackQuantity;
        }
    }
}
