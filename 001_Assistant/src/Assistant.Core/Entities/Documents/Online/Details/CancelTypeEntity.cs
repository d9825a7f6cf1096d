/*
 * Holds a cancel type's id, full name and short name, each set once by the constructor and
 * read-only afterwards.
 */
namespace Assistant.Data.Entities.Documents.Online.Details
{
    public class CancelTypeEntity
    {
        public CancelTypeEntity(long id, string name, string shortName)
        {
            Id = id;
            Name = name;
            ShortName = shortName;
        }

        public long Id { get; }

        public string Name { get; }

        public string ShortName { get; }
    }
}
