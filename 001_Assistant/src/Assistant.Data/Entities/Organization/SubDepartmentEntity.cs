/*
 * Immutable sub-department record with its own id, a parent id, a type id, an int level, short and
 * full names, a code and two boolean flags.
 */
namespace Assistant.Data.Entities.Organization
{
    public class SubDepartmentEntity
    {
        public SubDepartmentEntity(long id, long parentId, long departmentTypeId, int level, string name, string fullName,
            string code, bool isGood, bool isDeleted)
        {
            Id = id;
            ParentId = parentId;
            DepartmentTypeId = departmentTypeId;
            Level = level;
            Name = name;
            FullName = fullName;
            Code = code;
            IsGood = isGood;
            IsDeleted = isDeleted;
        }

        public long Id { get; }

        public long ParentId { get; }

        public long DepartmentTypeId { get; }

        public int Level { get; }

        public string Name { get; }

        public string FullName { get; }

        public string Code { get; }

        public bool IsGood { get; }

        /// <summary>
        /// IsDeleted is only a flag; this class neither blocks nor hides entries marked deleted.
        /// </summary>
        public bool IsDeleted { get; }

    }
}
