/*
 * Ties the generic context-action row to document item entities with a value-type action kind, and
 * passes the entity, action type and enabled flag straight to the base.
 */
using Assistant.Data.Entities.Documents;
using Assistant.ViewModel.Abstract.ContextActions.Items;
using RENRILIO.Commands;
using MvvmCross.Base;

namespace Assistant.ViewModel.Documents.ContextActions;

public class ContextActionItemViewModel<TEntity, TActionType> : GenericContextActionItemViewModel<TEntity, TActionType>
    where TEntity : class, IDocumentItemEntity<TActionType> where TActionType : struct
{
    public ContextActionItemViewModel(
        TEntity entity,
        TActionType type,
        bool isEnabled)
        : base(entity, type, isEnabled)
    {
    }
}
