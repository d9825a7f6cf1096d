/*
 * Gets the roles entity for a given market id.
 */
using Assistant.Data.Entities.Roles;

namespace Assistant.Managers;

public interface IRolesManager
{
    Task<RolesEntity> GetRolesByMarketIdAsync(long marketId);
}
