/*
 * Declares fetching a list of departments for a resource string that the caller supplies.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Dtos.Organization.Structure;

namespace Assistant.Services.OnlineOrders.Filtering;

public interface IDepartmentsService
{
    Task<IList<DepartmentDto>> GetDepartmentsAsync(string resource, CancellationToken cancellationToken);
}
