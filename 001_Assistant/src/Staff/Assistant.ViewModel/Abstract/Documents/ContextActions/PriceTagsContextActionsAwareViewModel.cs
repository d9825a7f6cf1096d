/*
 * Builds and handles the context menu for price-label documents in a list. CreateContextMenu
 * offers a preview entry plus either a mark-as-deleted or a restore entry, then raises the
 * interaction so the view can show the menu. OnMenuItemSelectedAsync maps the picked entry back to
 * the select callback, the index-based delete command or the inherited restore command. Restore
 * runs through the base class's ExecuteChangeDocumentStatusAsync, which calls the
 * RequestDocumentStateAsync override here to get the new state from the price-label facade.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.EventArgs;
using Assistant.Facades;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Commands;
using RENRILIO.Dialog;

namespace Assistant.ViewModel.Abstract.Documents.ContextActions
{
    public class PriceTagsContextActionsAwareViewModel<
        TInterfaceEntity
    >
        : RemovableDocumentsContextActionsAwareViewModel<
            DocumentItemEntity<ActionType>,
            TInterfaceEntity
        >
        where TInterfaceEntity : class, IDocumentItemEntity<ActionType>
    {
        /// <summary>
        /// The facade is kept by the base as DocumentsItemsFacade. Because this constructor
        /// requires an IPriceLabelDocumentsSyncFacade, the type test in RequestDocumentStateAsync
        /// succeeds for instances built here.
        /// </summary>
        public PriceTagsContextActionsAwareViewModel(
            IDialog dialog,
            IPriceLabelDocumentsSyncFacade documentsSyncFacade,
            ISafeCommand<int> deleteItemCommand,
            Func<DocumentStateEntity<ActionType>, TInterfaceEntity, int, Task> documentStateChangePostFunc,
            Func<TInterfaceEntity, Task> selectItemFunc,
            Func<int, TInterfaceEntity> getEntityFunc,
            Func<TInterfaceEntity, int> getIndexFunc)
            : base(
                dialog,
                documentsSyncFacade,
                deleteItemCommand,
                documentStateChangePostFunc,
                selectItemFunc,
                getEntityFunc,
                getIndexFunc)
        {
        }

        public override MvvmCross.ViewModels.MvxInteraction<OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, ActionType>> OpenContextMenuInteraction { get; protected set; }

        public override void CreateContextMenu(TInterfaceEntity documentItemEntity)
        {
            ((IRaiseCanExecuteChanged)DeleteItemCommand).RaiseCanExecuteChanged();

            var index = GetIndexFunc(documentItemEntity);

            // Preview comes first and is always enabled, so the menu is never empty; the finished
            // list always holds exactly two entries.
            var contextActionItemViewModels = new List<ContextActionItemViewModel<TInterfaceEntity, ActionType>>
            {
                new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                    documentItemEntity,
                    ActionType.PreviewDocument,
                    true)
            };

            // Delete availability is checked by list position, not by entity, because the delete
            // command takes an index.
            var canDelete = DeleteItemCommand.CanExecute(index);

            // Only one of the pair is added. A deletable document gets an enabled mark-as-deleted
            // entry. Otherwise the restore entry is shown, enabled only when the restore command
            // allows it, so a document that is neither deletable nor marked deleted gets a
            // disabled restore entry.
            if (canDelete)
            {
                contextActionItemViewModels.Add(
                    new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                        documentItemEntity,
                        ActionType.MarkDocumentAsDeleted,
                        canDelete));
            }
            else
            {
                contextActionItemViewModels.Add(
                    new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                        documentItemEntity,
                        ActionType.RestoreMarkAsDeletedDocument,
                        RestoreMarkAsDeletedDocumentStatusCommand.CanExecute(documentItemEntity)));
            }


            var openContextMenuInteractionArgs = new OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, ActionType>(
                index,
                contextActionItemViewModels);
            
            // The null-conditional call means no menu is raised while no interaction is assigned.
            OpenContextMenuInteraction?.Raise(openContextMenuInteractionArgs);
        }

        public override async Task<DocumentStateEntity<ActionType>> RequestDocumentStateAsync(
            TInterfaceEntity documentItemEntity,
            ActionType type)
        {
            // Starts from the current state, so preview, any other action and a facade of another
            // type all return the document's state unchanged.
            var documentNewState = documentItemEntity.DocumentState;

            switch (type)
            {
                case ActionType.MarkDocumentAsDeleted:
                case ActionType.RestoreMarkAsDeletedDocument:
                    // Only the delete/restore pair reaches the facade, which is addressed by the
                    // document's id.
                    if (DocumentsItemsFacade is IPriceLabelDocumentsSyncFacade priceLabelDocumentsFacade)
                    {
                        documentNewState = await priceLabelDocumentsFacade.RequestDocumentStateAsync(
                            documentItemEntity.Id,
                            type);
                    }
                    break;

                default:
                    documentNewState = documentItemEntity.DocumentState;
                    break;
            }

            return documentNewState;
        }

        /// <summary>
        /// Entries of any other action type are ignored without error.
        /// </summary>
        public override async Task OnMenuItemSelectedAsync(ContextMenuItemSelectedArgs<TInterfaceEntity, ActionType> args)
        {
            switch (args.Type)
            {
                case ActionType.PreviewDocument:
                    await SelectItemFunc(args.Entity);
                    break;
                case ActionType.MarkDocumentAsDeleted:
                    // The delete command works on positions, so the entity is turned back into its
                    // index; Execute is not awaited.
                    var index = GetIndexFunc(args.Entity);
                    DeleteItemCommand.Execute(index);
                    break;
                case ActionType.RestoreMarkAsDeletedDocument:
                    await RestoreMarkAsDeletedDocumentStatusCommand.ExecuteAsync(args.Entity);
                    break;
            }
        }
    }
}
