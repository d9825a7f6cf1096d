/*
 * Exposes the struct action type of an entity that has context actions.
 */
namespace Assistant.Data.Entities.ContextActions;

public interface IGenericContextActionEntity<out TActionType> 
    where TActionType : struct
{
    TActionType ActionType { get; }
}
