/*
 * Market lookups: all markets, optionally near given coordinates, or the closest market to a
 * point; longitude comes before latitude in both.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Assistant.Managers;

public interface IMarketManager
{
    Task<IList<Data.Entities.User.MarketEntity>> GetMarketsAsync(double? longitude = default, double? latitude = default);

    Task<Data.Entities.User.MarketEntity> GetClosestMarketAsync(double longitude, double latitude);
}
