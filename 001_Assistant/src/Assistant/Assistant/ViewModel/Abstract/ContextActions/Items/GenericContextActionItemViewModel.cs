/*
 * Immutable menu item that holds an action type, the entity it applies to and whether it is
 * enabled. Its display title is derived from the type.
 */
using Assistant.Extensions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Abstract.ContextActions.Items
{
    public class GenericContextActionItemViewModel<TEntity, TActionType> : MvxItemViewModel
        where TActionType : struct
    {
        public GenericContextActionItemViewModel(TEntity entity, TActionType type, bool isEnabled)
        {
            Entity = entity;
            IsEnabled = isEnabled;
            Type = type;
        }

        public TActionType Type { get; }

        /// <summary>
        /// Enum values use the GetDescription extension. Any other struct falls back to ToString,
        /// with null turned into an empty string.
        /// </summary>
        public string Title => Type is System.Enum enumType ? enumType.GetDescription() : Type.ToString() ?? string.Empty;

        public TEntity Entity { get; }

        public bool IsEnabled { get; }
    }
}
