/*
 * Pairs an employee with an at-work flag; both stay settable after construction, unlike the
 * read-only EmployeeEntity it wraps.
 */
namespace Assistant.Data.Entities.User;

public class EmployeeContainerEntity
{
    #region Properties

    public EmployeeEntity Employee { get; set; }

    public bool IsAtWork { get; set; }

    #endregion

    #region Constructor

    public EmployeeContainerEntity(EmployeeEntity employeeEntity, bool isAtWork)
    {
        Employee = employeeEntity;
        IsAtWork = isAtWork;
    }

    #endregion
}
