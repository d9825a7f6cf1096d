/*
 * Dimension and weight record for one good in a services document: ids, articul and name,
 * quantity, pack data, size as three ints, net and gross weight, volume, repacking and stacking
 * factors and a manual flag. Height, Width, Length, WeightGrossKg and Volume are settable, and
 * Clone copies every value into a new instance so those can be edited on a copy.
 */
namespace Assistant.Data.Entities.Documents.Services
{
    public class ServicesWdcEntity
    {
        public ServicesWdcEntity(long serviceGoodDimensionId, long goodDimensionId, string articul, string goodName, long goodId, decimal quantity,
            long partPackId, string packName, int goodPart, int height, int width, int length, double weightNetKg,
            double weightGrossKg, decimal volume, int repackingFactor, int stackingFactor, bool isManual, string sellPackName)
        {
            ServiceGoodDimensionId = serviceGoodDimensionId;
            GoodDimensionId = goodDimensionId;
            Articul = articul;
            GoodName = goodName;
            GoodId = goodId;
            Quantity = quantity;
            PartPackId = partPackId;
            PackName = packName;
            GoodPart = goodPart;
            Height = height;
            Width = width;
            Length = length;
            WeightNetKg = weightNetKg;
            WeightGrossKg = weightGrossKg;
            Volume = volume;
            RepackingFactor = repackingFactor;
            StackingFactor = stackingFactor;
            IsManual = isManual;
            SellPackName = sellPackName;
        }

        public long ServiceGoodDimensionId { get; }

        public long GoodDimensionId { get; }

        public string Articul { get; }

        public string GoodName { get; }

        public long GoodId { get; }

        public decimal Quantity { get; }

        public long PartPackId { get; }

        public string PackName { get; }

        public int GoodPart { get; }

        /// <summary>
        /// Height, Width and Length are settable ints; no unit or range check is applied when they
        /// change.
        /// </summary>
        public int Height { get; set; }

        public int Width { get; set; }

        public int Length { get; set; }

        public double WeightNetKg { get; }

        public double WeightGrossKg { get; set; }

        public decimal Volume { get; set; }

        public int RepackingFactor { get; }

        public int StackingFactor { get; }

        public bool IsManual { get; }

        public string SellPackName { get; }

        /// <summary>
        /// Passes every property back through the constructor in its parameter order; since all are
        /// value types or strings, changing a settable member on the clone leaves the original
        /// untouched. A property added to the class has to be added to this call too, or the clone
        /// will not carry it.
        /// </summary>
        public ServicesWdcEntity Clone()
        {
            return new ServicesWdcEntity(ServiceGoodDimensionId, GoodDimensionId, Articul, GoodName, GoodId,
                Quantity, PartPackId, PackName, GoodPart, Height, Width, Length, WeightNetKg, WeightGrossKg,
                Volume, RepackingFactor, StackingFactor, IsManual, SellPackName);
        }
    }
}
