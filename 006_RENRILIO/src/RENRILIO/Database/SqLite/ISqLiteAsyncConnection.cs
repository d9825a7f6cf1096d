/*
 * Extends the basic connection with reads by table, predicate or primary key, write-ahead logging,
 * clearing a table and creating tables, using CreateFlags and CreateTablesResult from the SQLite
 * namespace.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using RENRILIO.Database;
using SQLite;

namespace RENRILIO.Database.SqliteImpl;

public interface ISqLiteAsyncConnection : IAsyncConnection
{
    Task<List<T>> TableToListAsync<T>() where T : new();
    Task<List<T>> TableToListAsync<T>(Expression<Func<T, bool>> predicateExpression) where T : new();
    Task<T> FindAsync<T>(Expression<Func<T, bool>> predicate) where T : new();
    Task<T> FindAsync<T>(object primaryKey) where T : new();
    
    Task EnableWriteAheadLoggingAsync();
    Task<int> DeleteAllAsync<T>();
    Task<CreateTablesResult> CreateTablesAsync(CreateFlags createFlags = CreateFlags.None, params Type[] types);
}
