/*
 * Carries a single non-nullable market id for a user update.
 */
namespace Assistant.Data.Dtos.Sys.Profiles
{
    public class UpdateUserDto
    {
        public long MarketId { get; set; }
    }
}
