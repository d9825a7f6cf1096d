/*
 * Minimal position record holding only an id and a name.
 */
namespace Assistant.Data.Dtos.Sys.Profiles;

public class PositionDto
{
    public long Id { get; set; }
    public string Name { get; set; }
}
