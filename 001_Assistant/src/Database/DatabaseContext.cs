/*
 * Extends the Realm context by attaching a migration callback to the base configuration, so
 * opening a realm with an older schema version updates stored products.
 */
using System;
using System.Linq;
using Assistant.Database.RealmImpl;
using Assistant.Data.Domain;
using Assistant.Data.Enums;
using RENRILIO.Extensions;
using RENRILIO.Application;
using RENRILIO.Reporting;
using Realms;

namespace Assistant.Database
{
    public class DatabaseContext : RealmDatabaseContext
    {
        public DatabaseContext(IJobScheduler jobScheduler) : base(jobScheduler)
        {
        }

        protected override RealmConfiguration GetRealmConfiguration()
        {
            var realmConfiguration = base.GetRealmConfiguration();
            realmConfiguration.MigrationCallback = MigrationCallback;

            return realmConfiguration;
        }

        private static void MigrationCallback(Migration migration, ulong oldschemaversion)
        {
            // Versions above 3 are unknown. The exception is passed to ThrowThenHandle, and the
            // method returns without migrating anything.
            if (oldschemaversion > 3) {
                new Exception($"SchemaVersion #{oldschemaversion} is unknown").ThrowThenHandle();
                return;
            }

            // Version 2 resets the listed product fields, then continues to the next block. From 2
            // both blocks run, from 0 or 1 only the GoodType block runs, and from 3 neither runs.
            if (oldschemaversion == 2) {
                var products = migration.NewRealm.All<MutableProduct>();
                for (int i = 0; i < products.Count(); i++)
                {
                    var item = products.ElementAt(i);
                    item.IsForRequest = false;
                    item.NdsTypeId = 0;
                    item.NdsValue = 0;
                    item.OldPrice = null;
                }
            }

            if (oldschemaversion < 3) {
                var products = migration.NewRealm.All<MutableProduct>();
                for (int i = 0; i < products.Count(); i++)
                {
                    var item = products.ElementAt(i);
                    item.GoodType = GoodType.None;
                }
            }
        }
    }
}
