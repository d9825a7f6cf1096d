/*
 * Loads the departments for a resource from the service and maps each one to a DepartmentEntity,
 * passing the caller's cancellation token through.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Data.Entities.Organization;
using Assistant.Mappers.OnlineOrders.Filtering;
using Assistant.Services.OnlineOrders.Filtering;

namespace Assistant.Managers.OnlineOrders.Filtering;

public class DepartmentsManager : IDepartmentsManager
{
    private readonly IDepartmentsService _departmentsService;

    public DepartmentsManager(IDepartmentsService departmentsService)
    {
        _departmentsService = departmentsService;
    }

    public async Task<IList<DepartmentEntity>> GetDepartmentsAsync(string resource, CancellationToken cancellationToken)
    {
        var departments = await _departmentsService.GetDepartmentsAsync(resource, cancellationToken);

        // Expects a non-null sequence, because Select throws ArgumentNullException on null.
        return departments.Select(x => DepartmentsMapper.Map(x)).ToList();
    }
}
