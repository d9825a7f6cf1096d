/*
 * Observable items loaded by filter and page, with page defaulting to 0 and limit to 20; TFilter
 * must be a reference type.
 */
using System.Threading.Tasks;
using Assistant.Facades.Observable;
using RENRILIO.Data.Entities;

namespace Assistant.Facades.Filtering
{
    public interface IFilterableItemsFacade<TEntity, TFilter> : IObservableItemsFacade<TEntity>
        where TEntity : class
        where TFilter : class
    {
        Task<PaginatedDataEntity<TEntity>> LoadFilteredDataAsync(TFilter filter, int page = 0, int limit = 20);
    }
}
