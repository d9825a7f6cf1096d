/*
 * Declares a cancellable colleague fetch keyed by a resource string, plus a LastColleagues list
 * property that has only a getter.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Entities.User;

namespace Assistant.Managers.OnlineOrders.Filtering;

public interface IColleaguesManager
{
    Task<IList<EmployeeContainerEntity>> GetColleaguesAsync(string resource, CancellationToken cancellationToken);

    IList<EmployeeContainerEntity> LastColleagues { get; }
}
