/*
 * Holds the schema version that database initialization uses by default.
 */
namespace RENRILIO.Database
{
    public class DbConstants
    {
        public const ulong InitialDbSchemaVersion = 1;
    }
}
