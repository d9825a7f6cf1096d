/*
 * Builds a map from each role name to its permissions for one market, using the roles service's
 * response. For every role, permission names are matched against a fixed list of strings and OR-ed
 * into a UserAccessPermission flag value that starts from None. The finished dictionary is
 * returned together with the IsAtWork and AccessDataWarnings values taken from the same response.
 */
using Assistant.Data.Entities.Roles;
using Assistant.Data.Entities.User;
using Assistant.Services;

namespace Assistant.Managers;

public class RolesManager : IRolesManager
{
    private readonly IRolesService _rolesService;

    public RolesManager(IRolesService rolesService)
    {
        _rolesService = rolesService;
    }
    
    public async Task<RolesEntity> GetRolesByMarketIdAsync(long marketId)
    {
        var result = await _rolesService
                           .GetRolesByMarketIdAsync(marketId);

        UserAccessPermission? permissions = UserAccessPermission.None;
        var roles = new Dictionary<string, UserAccessPermission?>();

        foreach (var roleDto in result.AllRoles)
        {
            // The flags are reset for each role, so permissions from one role never carry over
            // into the next.
            permissions = UserAccessPermission.None;
            foreach (var permissionDto in roleDto.Permissions)
            {
                // Matching is exact and case-sensitive, and names not listed are ignored. A role
                // whose permissions are all unknown therefore maps to None. For example,
                // "stock.read" and "document.write" give StockRead | DocumentWrite. A name listed
                // twice sets its flag only once, because OR-ing a flag is idempotent.
                switch (permissionDto.Name)
                {
                    case "scanner.history.readwrite":
                        permissions |= UserAccessPermission.ScannerHistoryReadwrite;
                        break;
                    case "stock.read":
                        permissions |= UserAccessPermission.StockRead;
                        break;
                    case "pricelabel.read":
                        permissions |= UserAccessPermission.PriceLabelRead;
                        break;
                    case "pricelabel.write":
                        permissions |= UserAccessPermission.PriceLabelWrite;
                        break;
                    case "document.read":
                        permissions |= UserAccessPermission.DocumentRead;
                        break;
                    case "document.write":
                        permissions |= UserAccessPermission.DocumentWrite;
                        break;
                    case "online-order.read":
                        permissions |= UserAccessPermission.OnlineOrderRead;
                        break;
                    case "online-order.write":
                        permissions |= UserAccessPermission.OnlineOrderWrite;
                        break;
                    case "online-order.assignemployee":
                        permissions |= UserAccessPermission.OnlineOrderAssignEmployee;
                        break;
                    case "online-order.cancelprocessing":
                        permissions |= UserAccessPermission.OnlineOrderCancelProcessing;
                        break;
                    case "online-order.complete":
                        permissions |= UserAccessPermission.OnlineOrderComplete;
                        break;
                    case "online-order.completeatstore":
                        permissions |= UserAccessPermission.OnlineOrderCompleteAtStore;
                        break;
                    case "online-order.taketowork":
                        permissions |= UserAccessPermission.OnlineOrderTakeToWork;
                        break;
                    case "online-order.turntowork":
                        permissions |= UserAccessPermission.OnlineOrderTurnToWork;
                        break;
                    case "buyer-profile.read":
                        permissions |= UserAccessPermission.BuyerProfileRead;
                        break;
                    case "buyer-profile.write":
                        permissions |= UserAccessPermission.BuyerProfileWrite;
                        break;
                    case "service-document.read":
                        permissions |= UserAccessPermission.ServiceDocumentRead;
                        break;
                    case "service-document.write":
                        permissions |= UserAccessPermission.ServiceDocumentWrite;
                        break;
                }
            }

            // Dictionary.Add throws ArgumentException if two roles share a name, and
            // ArgumentNullException for a null name, so duplicate role names abort the whole call.
            roles.Add(roleDto.Name, permissions);
        }

        // The role map is packaged with the work status and the access warnings straight from the
        // service result.
        return new RolesEntity(roles, result.IsAtWork, result.AccessDataWarnings);
    }
}
