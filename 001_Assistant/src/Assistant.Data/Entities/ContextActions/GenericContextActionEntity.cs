/*
 * Carries one action type that is fixed at construction; the struct constraint limits TActionType
 * to value types.
 */
namespace Assistant.Data.Entities.ContextActions
{
    public class GenericContextActionEntity<TActionType> : IGenericContextActionEntity<TActionType> where TActionType : struct
    {
        public GenericContextActionEntity(TActionType type)
        {
            ActionType = type;
        }

        public TActionType ActionType { get; }
    }
}
