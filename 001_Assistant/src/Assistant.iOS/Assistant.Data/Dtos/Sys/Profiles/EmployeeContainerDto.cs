/*
 * Pairs an employee profile with an at-work flag.
 */
namespace Assistant.Data.Dtos.Sys.Profiles;

public class EmployeeContainerDto
{
    public EmployeeDto Employee { get; set; }
    public bool IsAtWork { get; set; }
}
