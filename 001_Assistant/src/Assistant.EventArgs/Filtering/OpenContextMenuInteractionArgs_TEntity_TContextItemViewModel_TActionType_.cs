/*
 * Bundles a list of context-action item view models with the index of the selected one. Subclasses
 * can set the index through its protected setter.
 */
using System.Collections.Generic;
using Assistant.ViewModel.Abstract.ContextActions.Items;

namespace Assistant.EventArgs
{
    public class OpenContextMenuInteractionArgs<TEntity, TContextItemViewModel, TActionType>
        where TEntity : class
        where TContextItemViewModel : GenericContextActionItemViewModel<TEntity, TActionType>
        where TActionType : struct
    {
        public OpenContextMenuInteractionArgs(List<TContextItemViewModel> contextActions)
        {
            ContextActions = contextActions;
        }

        /// <summary>
        /// Chains to the list constructor, then records the index. The one-argument constructor
        /// leaves SelectedIndex at 0.
        /// </summary>
        public OpenContextMenuInteractionArgs(int selectedIndex, List<TContextItemViewModel> contextActions) : this(contextActions)
        {
            SelectedIndex = selectedIndex;
        }

        public int SelectedIndex { get; protected set; }

        public List<TContextItemViewModel> ContextActions { get; }
    }
}
