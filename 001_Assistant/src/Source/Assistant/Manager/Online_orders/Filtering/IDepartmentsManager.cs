/*
 * Declares a single cancellable fetch of departments for a given resource string, returning a
 * list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Entities.Organization;

namespace Assistant.Managers.OnlineOrders.Filtering;

public interface IDepartmentsManager
{
    Task<IList<DepartmentEntity>> GetDepartmentsAsync(string resource, CancellationToken cancellationToken);
}
