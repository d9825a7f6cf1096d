/*
 * Declares a cancellable fetch of roles for one market id, returning a RolesDto.
 */
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Sys.Roles;

namespace Assistant.Services;

public interface IRolesService
{
    Task<RolesDto> GetRolesByMarketIdAsync(long marketId, CancellationToken cancellationToken = default);
}
