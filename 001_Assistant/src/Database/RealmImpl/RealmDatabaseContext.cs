/*
 * Builds Realm configurations from a database path and schema version recorded by InitializeAsync.
 * Each read of Connection hands out a new SafeRealmAsyncConnection over a fresh Realm instance.
 */
using System;
using System.Threading.Tasks;
using RENRILIO.Application;
using RENRILIO.Database;
using RENRILIO.Reporting;
using Realms;

namespace Assistant.Database.RealmImpl
{
    public abstract class RealmDatabaseContext : RenrilioDatabaseContext<SafeRealmAsyncConnection>
    {
        private readonly IJobScheduler jobScheduler;

        private ulong dbSchemaVersion;
        private string dbPath;

        protected RealmDatabaseContext(IJobScheduler jobScheduler)
        {
            this.jobScheduler = jobScheduler;
        }

        /// <summary>
        /// dbPath and dbSchemaVersion are set only in InitializeAsync, so it is expected to run
        /// before this property is read.
        /// </summary>
        public override SafeRealmAsyncConnection Connection => new SafeRealmAsyncConnection(jobScheduler, Realm.GetInstance(GetRealmConfiguration()));

        public override async Task InitializeAsync(string dbName, string dbSecureKey = null, ulong dbSchemaVersion = 1)
        {
            RenrilioLogger.Trace<RealmDatabaseContext>(nameof(InitializeAsync));
            // The database file lives in the MyDocuments special folder under dbName, and the
            // schema version defaults to 1.
            dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), dbName);

            this.dbSchemaVersion = dbSchemaVersion;

            await OnInitializeAsync();
        }

        protected virtual RealmConfiguration GetRealmConfiguration()
        {

            var configuration = new RealmConfiguration(dbPath) {SchemaVersion = dbSchemaVersion};
            return configuration;
        }
    }
}
