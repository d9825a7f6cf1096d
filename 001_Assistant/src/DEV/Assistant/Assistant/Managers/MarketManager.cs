/*
 * Loads markets from the market service and maps the DTOs into MarketEntity objects with
 * MarketMapper. Both methods pass the connectivity service's internet cancellation token.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Mappers;
using Assistant.Services;

using RENRILIO.Data.Entities;
using RENRILIO.Exceptions;
using RENRILIO.Platform;
using RENRILIO.Reporting;

namespace Assistant.Managers;

/// <summary>
/// Менеджер для <see cref="Market"/>.
/// </summary>
public class MarketManager : IMarketManager
{
    public MarketManager(IMarketService marketService, IConnectivityService connectivityService)
    {
        _marketService = marketService;
        _connectivityService = connectivityService;
    }
    
    #region IMarketManager
    
    /// <inheritdoc />
    public async Task<IList<Data.Entities.User.MarketEntity>> GetMarketsAsync(double? longitude = default, double? latitude = default)
    {
        RenrilioLogger.Trace<MarketManager>();

        // The location overload is used only when both coordinates are present. For example,
        // longitude 30.3 with a null latitude falls back to the call without coordinates.
        var marketsDto = longitude.HasValue && latitude.HasValue
            ? await _marketService.GetMarketsAsync(longitude.Value, latitude.Value, _connectivityService.InternetConnectionCancellationToken)  
            : await _marketService.GetMarketsAsync(_connectivityService.InternetConnectionCancellationToken);
        
        return MarketMapper.Map(marketsDto);
    }
    
    /// <inheritdoc />
    public async Task<Data.Entities.User.MarketEntity> GetClosestMarketAsync(double longitude, double latitude)
    {
        RenrilioLogger.Trace<MarketManager>();
        
        // The closest-market lookup always needs both coordinates, so unlike GetMarketsAsync it
        // has no fallback without them.
        var closestMarket = await _marketService.GetClosestMarketAsync(longitude, latitude, _connectivityService.InternetConnectionCancellationToken);

        return MarketMapper.Map(closestMarket);
    }
    
    #endregion
    
    /// <summary>
    /// Set once in the constructor and used by both lookups.
    /// </summary>
    private readonly IMarketService _marketService;
    private readonly IConnectivityService _connectivityService;
}
