/*
 * Links a user to an employee and an optional market. Each link is held both as an id and as a
 * nested object, and MarketId is nullable.
 */
using Assistant.Data.Dtos.Organization.Structure;

namespace Assistant.Data.Dtos.Sys.Profiles
{
    public class UserDto
    {
        public long Id { get; set; }
        public long EmployeeId { get; set; }
        public EmployeeDto Employee { get; set; }
        public long? MarketId { get; set; }
        public MarketDto Market { get; set; }
    }
}
