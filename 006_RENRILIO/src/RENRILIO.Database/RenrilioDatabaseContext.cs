/*
 * Abstract database context with a connection, an async initializer and an OnInitializeAsync hook
 * that completes at once unless overridden.
 */
using System.Threading.Tasks;

namespace RENRILIO.Database
{
    public abstract class RenrilioDatabaseContext<TConnection> : IDatabaseContext<TConnection> where TConnection : IAsyncConnection
    {
        public abstract TConnection Connection { get; }

        public abstract Task InitializeAsync(string dbName, string dbSecureKey = null, ulong dbSchemaVersion = DbConstants.InitialDbSchemaVersion);

        protected virtual Task OnInitializeAsync() => Task.CompletedTask;
    }
}
