using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Assortment.PriceLabels;

namespace Assistant.Services;

public interface IPriceTagFormatsService
{
    /// <summary>
    /// Returns a collection of all formats with meta information for formats.
    /// </summary>
    /// <param name="companyId">Price tag formats are linked with a company.</param>
    /// <param name="cancellationToken">Cancellation token with a token to cancel operation.</param>
    Task<IList<PriceLabelFormatDto>> GetAllFormatsAsync(long companyId, CancellationToken cancellationToken = default);

    /// <summary>
    /// The ids are taken as any enumerable. Pass a materialized list if its source is costly or can
    /// be enumerated only once.
    /// </summary>
    Task SavePreferredPriceTagFormatsAsync(
        IEnumerable<long> selectedPriceTagsIds,
        CancellationToken cancellationToken = default);
}
