/*
 * Declares fetching a paged set of colleague employee containers for a resource string that the
 * caller supplies.
 */
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Sys.Profiles;
using RENRILIO.Data.Dtos.Paging;

namespace Assistant.Services.OnlineOrders.Filtering;

public interface IColleaguesService
{
    Task<PaginatedDataDto<EmployeeContainerDto>> GetColleaguesAsync(string resource, CancellationToken cancellationToken);
}
