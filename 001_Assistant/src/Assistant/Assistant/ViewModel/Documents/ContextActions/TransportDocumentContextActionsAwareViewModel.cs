/*
 * Context menu for transport documents, built from the quick actions each document's state
 * reports. CreateContextMenu maps every quick action to an item whose enabled flag is the action's
 * CanExecute, then raises the interaction at the document's list index. When an item is chosen,
 * OnMenuItemSelectedAsync sends it to the matching command or delegate inherited from the base.
 * RequestDocumentStateAsync asks the sync facade for a new state only for the four state-changing
 * actions. The index and entity delegates passed to the constructor link each document to its
 * place in the owning list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Services.QuickAction;
using Assistant.EventArgs;
using Assistant.Facades;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract.Documents.ContextActions
{
    public class TransportDocumentContextActionsAwareViewModel<TInterfaceEntity>
         : DocumentsContextActionsAwareViewModel<DocumentItemEntity<ActionType>, TInterfaceEntity>
         where TInterfaceEntity : class, IDocumentItemEntity<ActionType>
    {
        public TransportDocumentContextActionsAwareViewModel(
            IDialog dialog,
            ITransportDocumentsSyncFacade documentsItemsFacade,
            ISafeCommand<int> deleteItemCommand,
            Func<DocumentStateEntity<ActionType>, TInterfaceEntity, int, Task> documentStateChangePostFunc,
            Func<TInterfaceEntity, Task> selectItemFunc,
            Func<int, TInterfaceEntity> getEntityFunc,
            Func<TInterfaceEntity, int> getIndexFunc)
            : base(dialog, documentsItemsFacade, deleteItemCommand, documentStateChangePostFunc, selectItemFunc, getEntityFunc, getIndexFunc)
        {
        }


        public override void CreateContextMenu(TInterfaceEntity documentItemEntity)
        {
            // The cast always succeeds for a non-null argument, because TInterfaceEntity is
            // constrained to IDocumentItemEntity. The list mirrors the quick actions in their
            // given order.
            List<ContextActionItemViewModel<TInterfaceEntity, ActionType>> menu =
                (documentItemEntity as IDocumentItemEntity<ActionType>)
                .IfNotNull(x => x.DocumentState.QuickActions.Select(quickAction => new
                    ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                        documentItemEntity,
                        quickAction.ActionType,
                        quickAction.CanExecute))
                    .ToList());

            // The menu is only opened when a list was produced. An empty quick-action list still
            // opens an empty menu.
            if (menu.IsNotNull())
            {
                // The index comes from the owner's delegate, so the view can place the menu beside
                // that row.
                OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, ActionType> args =
                    new OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, ActionType>(
                        GetIndexFunc(documentItemEntity),
                        menu);

                OpenContextMenuInteraction?.Raise(args);
            }
        }

        public override async Task<DocumentStateEntity<ActionType>> RequestDocumentStateAsync(
            TInterfaceEntity documentItemEntity,
            ActionType type)
        {
            // Defaults to the current state, so actions outside the four below get back the state
            // they already had.
            DocumentStateEntity<ActionType> response = documentItemEntity.DocumentState;

            switch (type)
            {
                case ActionType.RollDocument:
                case ActionType.UnrollDocument:
                case ActionType.MarkDocumentAsDeleted:
                case ActionType.RestoreMarkAsDeletedDocument:
                    // Only the quick action matching the requested type is sent. If the state does
                    // not offer that action, no request is made and the current state is returned.
                    QuickActionEntity<ActionType> quickAction = documentItemEntity.DocumentState.QuickActions
                        .FirstOrDefault(qAction => qAction.ActionType == type);
                    // The facade is stored under a broader type, so the pattern match is needed to
                    // reach RequestDocumentStateAsync.
                    if (quickAction.IsNotNull() && DocumentsItemsFacade is ITransportDocumentsSyncFacade facade)
                    {
                        response = await facade.RequestDocumentStateAsync(documentItemEntity.Id, quickAction);
                    }

                    break;
            }

            return response;
        }

        public override async Task OnMenuItemSelectedAsync(
            ContextMenuItemSelectedArgs<TInterfaceEntity, ActionType> args)
        {
            switch (args.Type)
            {
                // Preview does not change state. It just selects the document through the owner's
                // delegate.
                case ActionType.PreviewDocument:
                    await SelectItemFunc(args.Entity);
                    break;

                case ActionType.RollDocument:
                    await RollDocumentStatusCommand.ExecuteAsync(args.Entity);
                    break;

                case ActionType.UnrollDocument:
                    await UnrollDocumentStatusCommand.ExecuteAsync(args.Entity);
                    break;

                // Deletion goes through the owner's index-based delete command rather than a state
                // command, so the entity is first turned into its list position.
                case ActionType.MarkDocumentAsDeleted:
                    int index = GetIndexFunc(args.Entity);
                    DeleteItemCommand.Execute(index);
                    break;

                case ActionType.RestoreMarkAsDeletedDocument:
                    await RestoreMarkAsDeletedDocumentStatusCommand.ExecuteAsync(args.Entity);
                    break;

                case ActionType.SendDocumentLink:
                    await SendDocumentLinkCommand.ExecuteAsync(args.Entity);
                    break;
            }
        }

        #region Implementation of IDocumentsContextActionsViewModel<T, TActionType>

        /// <summary>
        /// CreateContextMenu raises through this property with a null-conditional call, so nothing
        /// opens while it is unset.
        /// </summary>
        public override MvxInteraction<OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, ActionType>> OpenContextMenuInteraction { get; protected set; }

        #endregion
    }
}
