/*
 * Immutable position record holding an id and a name.
 */
namespace Assistant.Data.Entities.User;

public class PositionEntity
{
    public long Id { get; }

    public string Name { get; }

    public PositionEntity(long id, string name)
    {
        Id = id;
        Name = name;
    }
}
