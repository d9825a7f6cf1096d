/*
 * Contract for opening a named database, optionally keyed and versioned (version 1 by default),
 * and exposing its connection.
 */
using System.Threading.Tasks;

namespace RENRILIO.Database;

public interface IDatabaseContext<out TConnection>
    where TConnection : IAsyncConnection
{
    Task InitializeAsync(string dbName, string dbSecureKey = null, ulong dbSchemaVersion = 1);

    TConnection Connection { get; }
}
