/*
 * Pairs a mutable price-tag format entity with a count. The constructor accepts any int, including
 * zero or negative values, without checking.
 */
using Assistant.Data.Entities.Documents.PriceLabels;

namespace Assistant.EventArgs
{
    public class SelectedPriceTagFormatQuantityEventArgs : System.EventArgs
    {
        public SelectedPriceTagFormatQuantityEventArgs(MutablePriceTagFormatEntity entity, int count)
        {
            MutablePriceTagFormatEntity = entity;
            Count = count;
        }

        public int Count { get; }

        public MutablePriceTagFormatEntity MutablePriceTagFormatEntity { get; }
    }
}
