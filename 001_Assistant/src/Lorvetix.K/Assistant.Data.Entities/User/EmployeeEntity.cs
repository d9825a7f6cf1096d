/*
 * Immutable employee record with identity, name parts, barcode, phone number, position and
 * department, all set once in the constructor; its string form is the full name.
 */
using Assistant.Data.Entities.Organization;

namespace Assistant.Data.Entities.User;

public class EmployeeEntity
{
    #region Properties

    public long Id { get; }

    public string Name { get; }

    public string Surname { get; }

    public string Patronymic { get; }

    public string Barcode { get; }

    public string PhoneNumber { get; }

    public PositionEntity PositionEntity { get; }

    public DepartmentEntity DepartmentEntity { get; }

    /// <summary>
    /// Joins surname, name and patronymic with single spaces in that order, e.g. A, B, C gives "A B
    /// C"; a null part interpolates as empty, so a null patronymic leaves "A B " with a trailing
    /// space.
    /// </summary>
    public string FullName => $"{Surname} {Name} {Patronymic}";

    #endregion

    #region Constructor

    public EmployeeEntity(long id, string name, string surname, string patronymic, string barcode, string phoneNumber, PositionEntity positionEntity, DepartmentEntity departmentEntity)
    {
        Id = id;
        Name = name;
        Surname = surname;
        Patronymic = patronymic;
        Barcode = barcode;
        PhoneNumber = phoneNumber;
        PositionEntity = positionEntity;
        DepartmentEntity = departmentEntity;
    }

    #endregion

    #region Overridden

    public override string ToString()
    {
        return FullName;
    }

    #endregion
}
