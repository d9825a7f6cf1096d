/*
 * Specializes the context-menu arguments for document entities. It fixes the item view model type
 * to ContextActionItemViewModel and requires the entity to implement IDocumentItemEntity for the
 * same action type.
 */
using System.Collections.Generic;
using Assistant.Data.Entities.Documents;
using Assistant.ViewModel.Documents.ContextActions;

namespace Assistant.EventArgs
{
    public class OpenDocumentsContextMenuInteractionArgs<TEntity, TActionType> : OpenContextMenuInteractionArgs<TEntity, ContextActionItemViewModel<TEntity, TActionType>, TActionType>
        where TEntity : class, IDocumentItemEntity<TActionType>
        where TActionType : struct
    {
        public OpenDocumentsContextMenuInteractionArgs(List<ContextActionItemViewModel<TEntity, TActionType>> contextActions) : base(contextActions)
        {
        }

        /// <summary>
        /// Chains to this class's list constructor, then sets SelectedIndex through the inherited
        /// protected setter.
        /// </summary>
        public OpenDocumentsContextMenuInteractionArgs(int selectedIndex, List<ContextActionItemViewModel<TEntity, TActionType>> contextActions) : this(contextActions)
        {
            SelectedIndex = selectedIndex;
        }
    }
}
