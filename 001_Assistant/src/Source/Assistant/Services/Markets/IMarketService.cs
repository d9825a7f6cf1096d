/*
 * Declares market lookups: all markets, markets near a point, and the single closest market.
 * Longitude comes before latitude in each signature, and every cancellation token is optional.
 */
using System.Threading;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Organization.Structure;

namespace Assistant.Services;

public interface IMarketService
{
    Task<IList<MarketDto>> GetMarketsAsync(CancellationToken cancellationToken = default);
    Task<IList<MarketDto>> GetMarketsAsync(double longitude, double latitude, CancellationToken cancellationToken = default);
    Task<MarketDto> GetClosestMarketAsync(double longitude, double latitude, CancellationToken cancellationToken = default);
}
