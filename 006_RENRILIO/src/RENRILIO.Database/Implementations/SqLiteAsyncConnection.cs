/*
 * Subclass of sqlite-net's SQLiteAsyncConnection that exposes it through the project's connection
 * interfaces. Most members forward straight to the base class. The two TableToListAsync overloads
 * load a whole table, or the rows matching a predicate, into a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using SQLite;

namespace RENRILIO.Database.SqliteImpl
{
    public class SqLiteAsyncConnection : SQLiteAsyncConnection, ISqLiteAsyncConnection
    {
        /// <summary>
        /// The protected constructor means only subclasses, such as the retrying connection, create
        /// instances.
        /// </summary>
        protected SqLiteAsyncConnection(SQLiteConnectionString connectionString) : base(connectionString)
        {
        }

        public virtual Task<List<T>> TableToListAsync<T>() where T : new()
        {
            return base.Table<T>().ToListAsync();
        }

        public virtual Task<List<T>> TableToListAsync<T>(Expression<Func<T, bool>> predicateExpression) where T : new()
        {
            // sqlite-net turns the predicate into the SQL WHERE clause, so it must use expressions
            // that the library can translate.
            return base.Table<T>().Where(predicateExpression).ToListAsync();
        }

        Task<T> ISqLiteAsyncConnection.FindAsync<T>(Expression<Func<T, bool>> predicate)
        {
            // sqlite-net's FindAsync gives the default value, null for classes, when no row
            // matches, instead of throwing.
            return base.FindAsync<T>(predicate);
        }

        Task<T> ISqLiteAsyncConnection.FindAsync<T>(object primaryKey)
        {
            return base.FindAsync<T>(primaryKey);
        }

        Task ISqLiteAsyncConnection.EnableWriteAheadLoggingAsync()
        {
            return base.EnableWriteAheadLoggingAsync();
        }

        Task<int> ISqLiteAsyncConnection.DeleteAllAsync<T>()
        {
            return base.DeleteAllAsync<T>();
        }

        /// <summary>
        /// The Optional and DefaultParameterValue attributes give createFlags a default of None for
        /// callers that omit it.
        /// </summary>
        Task<CreateTablesResult> ISqLiteAsyncConnection.CreateTablesAsync([Optional] [DefaultParameterValue(CreateFlags.None)] CreateFlags createFlags, Type[] types)
        {
            return base.CreateTablesAsync(createFlags, types);
        }

        /// <summary>
        /// When runInTransaction is true, the whole batch commits or rolls back as one unit.
        /// </summary>
        Task<int> IAsyncConnection.InsertAllAsync(IEnumerable objects, bool runInTransaction = true)
        {
            return base.InsertAllAsync(objects, runInTransaction);
        }

        Task<int> IAsyncConnection.InsertAsync(object objectToInsert)
        {
            return base.InsertAsync(objectToInsert);
        }

        Task<int> IAsyncConnection.UpdateAsync(object objectToUpdate)
        {
            return base.UpdateAsync(objectToUpdate);
        }

        Task<int> IAsyncConnection.DeleteAsync(object objectToDelete)
        {
            return base.DeleteAsync(objectToDelete);
        }
    }
}
