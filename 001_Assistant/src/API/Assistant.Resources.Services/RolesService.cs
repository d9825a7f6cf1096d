/*
 * Loads the current employee's roles for one market by sending a GET to the market-specific roles
 * path and deserializing a RolesDto. The trace call passes no arguments, so marketId is not
 * logged.
 */
using Assistant.Data.Dtos;
using Assistant.Data.Dtos.Sys.Roles;
using RENRILIO.Extensions;
using RENRILIO.Reporting;
using RENRILIO.Rest;

namespace Assistant.Services;

public class RolesService : RenrilioRestService, IRolesService
{
    public async Task<RolesDto> GetRolesByMarketIdAsync(long marketId, CancellationToken cancellationToken = default)
    {
        RenrilioLogger.Trace<RolesService>();
        var url = RestResources.System.Roles.GetRolesByMarketId(marketId);
        var response = await RestClient.SendAsync(HttpMethod.Get, url, cancellationToken: cancellationToken);
        return await response.ReturnResultAsync<RolesDto, ErrorDto>();
    }
}
