/*
 * Carries price-tag entities for format selection. One entity yields a one-element list with
 * ForceFormatsOverride false; a list is stored as passed with the flag true.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.Documents.PriceLabels;

namespace Assistant.EventArgs
{
    public class SelectedPriceTagFormatEventArgs : System.EventArgs
    {
        /// <summary>
        /// Private, so callers must choose the single-entity or list constructor.
        /// </summary>
        private SelectedPriceTagFormatEventArgs()
        {
        }

        public SelectedPriceTagFormatEventArgs(MutablePriceTagEntity entity)
        {
            Entities = new List<MutablePriceTagEntity> { entity };
            ForceFormatsOverride = false;
        }

        public SelectedPriceTagFormatEventArgs(IList<MutablePriceTagEntity> entities)
        {
            Entities = entities;
            ForceFormatsOverride = true;
        }

        public IList<MutablePriceTagEntity> Entities { get; }

        public bool ForceFormatsOverride { get; }
    }
}
