/*
 * Base database context that opens an SQLite file in the user's documents folder. InitializeAsync
 * builds the connection, enables write-ahead logging, has the subclass create its tables, then
 * runs the OnInitializeAsync hook, in that order.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using RENRILIO.Application;
using RENRILIO.Reporting;
using SQLite;

namespace RENRILIO.Database.SqliteImpl
{
    public abstract class SqliteDatabaseContext : RenrilioDatabaseContext<SafeSqLiteAsyncConnection>
    {
        private readonly IJobScheduler jobScheduler;

        protected SqliteDatabaseContext(IJobScheduler jobScheduler)
        {
            this.jobScheduler = jobScheduler;
        }

        private SafeSqLiteAsyncConnection connection;

        /// <summary>
        /// Null until InitializeAsync assigns it.
        /// </summary>
        public override SafeSqLiteAsyncConnection Connection => connection;

        protected abstract Task CreateTablesAsync();

        public override async Task InitializeAsync(string dbName, string dbSecureKey = null, ulong dbSchemaVersion = DbConstants.InitialDbSchemaVersion)
        {
            RenrilioLogger.Trace<SqliteDatabaseContext>(nameof(InitializeAsync));
            
            var dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), dbName);

            // The file is created if absent and opened read-write, and DateTime values are stored
            // as ticks. The key is passed to sqlite-net as the database key.
            var connectionString = new SQLiteConnectionString(
                dbPath,
                SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.FullMutex | SQLiteOpenFlags.SharedCache,
                storeDateTimeAsTicks: true,
                key: dbSecureKey);

            connection = new SafeSqLiteAsyncConnection(this.jobScheduler, connectionString);

            await connection.EnableWriteAheadLoggingAsync();

            await CreateTablesAsync();
            
            await OnInitializeAsync();
        }
    }
}
