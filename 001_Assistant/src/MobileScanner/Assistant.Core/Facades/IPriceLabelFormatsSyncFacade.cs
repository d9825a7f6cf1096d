/*
 * Price tag formats as an observable list: saving preferred formats, loading all or default
 * formats, getting defaults as mutable entities, and listing all formats with only the given ones
 * marked selected.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.Facades.Observable;

namespace Assistant.Facades
{
    public interface IPriceLabelFormatsSyncFacade : IObservableItemsFacade<PriceTagFormatEntity>
    {
        Task SavePreferredPriceTagFormatsAsync();

        Task LoadAllFormatsAsync();

        Task LoadAllDefaultFormatsAsync();

        IList<MutablePriceTagFormatEntity> GetDefaultFormats();

        IEnumerable<IPriceTagFormatEntity> GetAllFormatsAndMarkOnlySelected(
            IEnumerable<MutablePriceTagFormatEntity> selectedFormats);
    }
}
