/*
 * Joins filtered paged loading with document link sending; adds no members of its own.
 */
using Assistant.Facades.Observable;

namespace Assistant.Facades.Filtering
{
    public interface IFilterableDocumentsItemsFacade<TEntity, TFilter> :
        IFilterableItemsFacade<TEntity, TFilter>,
        IPrintableDocumentsItemsFacade<TEntity>
        where TEntity : class
        where TFilter : class
    {
    }
}
