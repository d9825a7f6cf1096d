/*
 * Wraps an employee container as a selectable list row, exposing name, work status, position and
 * department, where a missing position or department is shown as empty text.
 */
using Assistant.Data.Entities.User;
using Assistant.ViewModel.Abstract;

namespace Assistant.ViewModel.OnlineOrders.Filtering;

public class ColleagueItemViewModel : SelectableItemViewModel<EmployeeContainerEntity>, ISelectableItemViewModel
{
    public ColleagueItemViewModel(EmployeeContainerEntity employeeEntity, bool? isSelected = false) : base(employeeEntity,
        isSelected)
    {
    }

    public string Title => Value.Employee.FullName;

    public bool IsAtWork => Value.IsAtWork;

    public string Position => Value.Employee?.PositionEntity?.Name ?? string.Empty;

    public string Department => Value.Employee?.DepartmentEntity?.FullName ?? string.Empty;

    public bool IsSelected
    {
        // Hides the base nullable selection flag behind a plain bool, so an unset (null) selection
        // reads as false.
        get => base.IsSelected.GetValueOrDefault();
        set => base.IsSelected = value;
    }
}
