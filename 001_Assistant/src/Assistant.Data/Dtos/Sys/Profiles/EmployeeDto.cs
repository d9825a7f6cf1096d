/*
 * Employee profile with name parts, barcode and phone. It nests a position and the
 * Organization.Structure DepartmentDto, not the Sys.Roles type of the same name.
 */
using Assistant.Data.Dtos.Organization.Structure;

namespace Assistant.Data.Dtos.Sys.Profiles;

public class EmployeeDto
{
    public long Id { get; set; }
    public string Name { get; set; }
    public string Surname { get; set; }
    public string Patronymic { get; set; }
    public string Barcode { get; set; }
    public string PhoneNumber { get; set; }
    public PositionDto Position { get; set; }
    public DepartmentDto Department { get; set; }
}
