/*
 * Exposes a Realm instance through task-returning methods that all do their work synchronously and
 * return already completed tasks. Reads use All or Find on the realm. Writes go through Add with
 * update enabled, so inserts and updates both upsert. RunQueriesInTransactionSafelyAsync wraps a
 * caller's action in a write transaction, then commits it or rolls it back. Single-object writes
 * report 1, and bulk writes report how many objects were enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using RENRILIO.Application;
using RENRILIO.Database;
using RENRILIO.Exceptions;
using RENRILIO.Reporting;
using Realms;

namespace Assistant.Database.RealmImpl
{
    public class SafeRealmAsyncConnection : IRealmAsyncConnection
    {
        private readonly Realm dbContext;

        public SafeRealmAsyncConnection(IJobScheduler jobScheduler, Realm dbContext)
        {
            this.dbContext = dbContext;
        }

        public Task<List<T>> TableToListAsync<T>()
            where T : RealmObject
            => Task.FromResult(dbContext.All<T>().ToList());

        /// <summary>
        /// A null predicate returns every object of the type. FindAsync with a predicate differs:
        /// it passes the predicate straight to Where.
        /// </summary>
        public Task<List<T>> TableToListAsync<T>(Expression<Func<T, bool>> predicateExpression)
            where T : RealmObject
        {
            var query = dbContext.All<T>();
            if (predicateExpression != null)
                query = query.Where(predicateExpression);

            return Task.FromResult(query.ToList());
        }

        public Task<List<T>> FindAsync<T>(Expression<Func<T, bool>> predicate)
            where T : RealmObject
            => Task.FromResult(dbContext.All<T>().Where(predicate).ToList());

        /// <summary>
        /// Find returns null when no object has the given primary key.
        /// </summary>
        public Task<T> FindAsync<T>(Guid primaryKey)
            where T : RealmObject
            => Task.FromResult(dbContext.Find<T>(primaryKey));

        public Task<T> FindAsync<T>(long primaryKey)
            where T : RealmObject
            => Task.FromResult(dbContext.Find<T>(primaryKey));

        public Task<T> FindAsync<T>(string primaryKey)
            where T : RealmObject
            => Task.FromResult(dbContext.Find<T>(primaryKey));

        public Task<int> DeleteAllAsync<T>()
            where T : RealmObject
        {
            // The count is taken before RemoveAll, so the result is how many objects existed at
            // that moment.
            var count = dbContext.All<T>().Count();
            dbContext.RemoveAll<T>();
            return Task.FromResult(count);
        }

        public Task<int> InsertAllAsync(IEnumerable objects, bool runInTransaction = true)
        {
            var count = 0;
            foreach (var realmObject in objects)
            {
                // Each object is cast to RealmObject. A non-Realm element throws
                // InvalidCastException partway through, after earlier objects were already added.
                dbContext.Add((RealmObject) realmObject, true);
                count++;
            }

            return Task.FromResult(count);
        }

        public Task<int> InsertAsync(object objectToInsert)
        {
            dbContext.Add((RealmObject) objectToInsert, true);
            return Task.FromResult(1);
        }

        public Task<int> UpdateAsync(object objectToUpdate)
        {
            // This is the same upsert call as InsertAsync, so an object with an existing primary
            // key is overwritten.
            dbContext.Add((RealmObject) objectToUpdate, true);
            return Task.FromResult(1);
        }

        public Task<int> DeleteAsync(object objectToDelete)
        {
            dbContext.Remove((RealmObject) objectToDelete);
            return Task.FromResult(1);
        }

        public Task RunQueriesInTransactionSafelyAsync(Action queriesAction, string queriesDescription)
        {
            RenrilioLogger.Info<SafeRealmAsyncConnection>($"{queriesDescription} transaction is going to start.");

            var tcs = new TaskCompletionSource<bool>();
            var transaction = dbContext.BeginWrite();
            // Failures are not thrown to the caller. The wrapped exception is put on the returned
            // task and logged, then the write is rolled back; awaiting the task rethrows it.
            try
            {
                queriesAction();
                transaction.Commit();

                RenrilioLogger.Info<SafeRealmAsyncConnection>($"{queriesDescription} transaction completed successfully.");
                tcs.SetResult(true);

                return tcs.Task;
            }
            catch (Exception ex)
            {
                var exception = new RunQueriesInTransactionSafelyException(ex, $"{queriesDescription} transaction could not be completed. Doing rollback");
                tcs.SetException(exception);

                RenrilioLogger.Error<SafeRealmAsyncConnection>($"{queriesDescription} was not finished successfully!", exception);
                transaction.Rollback();

                return tcs.Task;
            }
            finally
            {
                // Disposing the transaction runs on both paths, after the commit or the rollback.
                transaction.Dispose();
            }
        }
    }
}
