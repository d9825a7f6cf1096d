/*
 * Fetches the colleagues for a resource and maps each employee together with its at-work flag. The
 * result is kept in a list that lives as long as the manager, so LastColleagues reflects the most
 * recent fetch.
 */
using Assistant.Data.Entities.User;
using Assistant.Mappers;
using Assistant.Services.OnlineOrders.Filtering;
using RENRILIO.Extensions;

namespace Assistant.Managers.OnlineOrders.Filtering;

public class ColleaguesManager : IColleaguesManager
{
    private readonly IColleaguesService _colleaguesService;

    public ColleaguesManager(IColleaguesService colleaguesService)
    {
        _colleaguesService = colleaguesService;
        // This list is created once and never reassigned; each fetch refills it.
        LastColleagues = new List<EmployeeContainerEntity>();
    }

    public IList<EmployeeContainerEntity> LastColleagues { get; }
    
    public async Task<IList<EmployeeContainerEntity>> GetColleaguesAsync(string resource, CancellationToken cancellationToken)
    {
        var employeeContainers = await _colleaguesService.GetColleaguesAsync(resource, cancellationToken);
        
        // A null reply or null Items yields an empty list rather than an exception.
        var result = employeeContainers?.Items?
            .Select(x => new EmployeeContainerEntity(UserMapper.Map(x.Employee), x.IsAtWork))
            .ToList() ?? new List<EmployeeContainerEntity>();

        LastColleagues.ReplaceWith(result);

        // The shared LastColleagues instance is returned rather than the new list, so each call
        // hands back the same object.
        return LastColleagues;
    }
}
