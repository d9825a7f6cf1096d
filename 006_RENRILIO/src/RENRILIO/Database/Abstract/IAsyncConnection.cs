/*
 * Async database write operations that each return an int; bulk insert runs in a transaction
 * unless told otherwise.
 */
using System.Collections;
using System.Threading.Tasks;

namespace RENRILIO.Database;

public interface IAsyncConnection
{
    Task<int> InsertAllAsync(IEnumerable objects, bool runInTransaction = true);
    Task<int> InsertAsync(object objectToInsert);
    Task<int> UpdateAsync(object objectToUpdate);
    Task<int> DeleteAsync(object objectToDelete);
}
