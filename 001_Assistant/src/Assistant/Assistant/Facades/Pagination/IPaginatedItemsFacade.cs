/*
 * Observable items loaded page by page; page defaults to 0 and limit to 20.
 */
using System.Threading.Tasks;
using Assistant.Facades.Observable;
using RENRILIO.Data.Entities;

namespace Assistant.Facades.Pagination
{
    public interface IPaginatedItemsFacade<TEntity> : IObservableItemsFacade<TEntity>
        where TEntity : class
    {
        Task<PaginatedDataEntity<TEntity>> LoadDataAsync(int page = 0, int limit = 20);
    }
}
