/*
 * Immutable department record with numeric id, code, short name and full name, each stored exactly
 * as passed.
 */
namespace Assistant.Data.Entities.Organization
{
    public class DepartmentEntity
    {
        public DepartmentEntity(long id, string code, string name, string fullName)
        {
            Id = id;
            Code = code;
            Name = name;
            FullName = fullName;
        }

        public long Id { get; }

        public string Code { get; }

        public string Name { get; }

        public string FullName { get; }
    }
}
