/*
 * Names the old and current database files, a key name and the schema version.
 */
namespace Assistant.Common;

public static class DbConstants
{
    public const string DbOldName = "assistant.db";

    public const string DbName = "assistant.realm";

    public const string DbSecureKey = "password";

    public const ulong DbSchemaVersion = 3;
}
