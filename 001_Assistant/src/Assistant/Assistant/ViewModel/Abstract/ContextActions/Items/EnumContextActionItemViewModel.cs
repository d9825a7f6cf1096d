/*
 * A menu item whose entity is a new GenericContextActionEntity wrapping the same action value.
 * Entity and Type therefore carry one enum value.
 */
using Assistant.Data.Entities.ContextActions;

namespace Assistant.ViewModel.Abstract.ContextActions.Items
{
    public class EnumContextActionItemViewModel<TActionType>
        : GenericContextActionItemViewModel<IGenericContextActionEntity<TActionType>, TActionType>
        where TActionType : struct
    {
        public EnumContextActionItemViewModel(
            TActionType type,
            bool isEnabled)
            : base(new GenericContextActionEntity<TActionType>(type), type, isEnabled)
        { }
    }
}
