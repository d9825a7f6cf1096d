/*
 * Pairs an action type, limited to value types, with an executable flag and an optional request
 * that is null when omitted.
 */
namespace Assistant.Data.Entities.Documents.Services.QuickAction
{
    public class QuickActionEntity<TActionType> where TActionType : struct
    {
        public QuickActionEntity(TActionType actionType, bool canExecute, RequestEntity request = null)
        {
            ActionType = actionType;
            CanExecute = canExecute;
            Request = request;
        }
        public TActionType ActionType { get; }
        public bool CanExecute { get; }
        public RequestEntity Request { get; }
    }
}
