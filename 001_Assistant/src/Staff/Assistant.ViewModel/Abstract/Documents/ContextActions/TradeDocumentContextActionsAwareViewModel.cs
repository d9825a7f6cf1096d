/*
 * Builds and handles the context menu for trade documents, limited to the actions passed in at
 * construction. CreateContextMenu adds one entry per allowed action in a fixed order, enables each
 * one from its command's check or from the injected delete predicate, and raises the interaction
 * for the view. OnMenuItemSelectedAsync sends the chosen entry to the matching command. Status
 * changes go to the trade facade in RequestDocumentStateAsync. Edit and duplicate open the editing
 * screen, then either update the single row through a callback or reload the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Enums;
using Assistant.EventArgs;
using Assistant.Facades;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Editing;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.IoC.Abstract;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.Abstract.Documents.ContextActions
{
    /// <summary>
    /// Adds duplicate and edit commands of its own; the other commands used here are inherited.
    /// </summary>
    public class TradeDocumentContextActionsAwareViewModel<
        TInterfaceEntity
    >
        : DocumentsContextActionsAwareViewModel<
            DocumentItemEntity<ActionType>,
            TInterfaceEntity
        >
        where TInterfaceEntity : class, IDocumentItemEntity<ActionType>
    {
        /// <summary>
        /// Decides by list index whether the mark-as-deleted entry is enabled. It is used in place
        /// of the delete command's own check.
        /// </summary>
        private readonly Func<int, bool> _canDelete;
        /// <summary>
        /// Executed after a duplicate returns a result, so the list is refreshed.
        /// </summary>
        private readonly ISafeAsyncCommand _reloadCommand;
        /// <summary>
        /// Allow-list for the menu: an action missing from it never appears, even if its command
        /// could run.
        /// </summary>
        private readonly IReadOnlyList<ActionType> _availableActions;
        /// <summary>
        /// Receives the row index and the edited document after a regular edit returns a non-null
        /// result.
        /// </summary>
        private readonly Func<int, BaseTradeDocumentEntity, Task> _documentChangedPostFunc;

        public TradeDocumentContextActionsAwareViewModel(
            IDialog dialog,
            ITradeDocumentsSyncFacade documentsSyncFacade,
            ISafeCommand<int> deleteItemCommand,
            Func<int, bool> canDelete,
            ISafeAsyncCommand reloadCommand,
            IReadOnlyList<ActionType> availableActions,
            Func<int, BaseTradeDocumentEntity, Task> documentChangedPostFunc,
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
            _canDelete = canDelete;
            _reloadCommand = reloadCommand;
            _availableActions = availableActions;
            _documentChangedPostFunc = documentChangedPostFunc;

            // Both commands hand their own action type to ExecuteChangeDocumentStatusAsync. The
            // navigation and follow-up work live in the matching branches of
            // RequestDocumentStateAsync.
            CreateNewDocumentFromCommand =
                new SafeAsyncCommand<TInterfaceEntity>(CreateNewDocumentFromAsync, CanCreateNewDocumentFrom);
            EditDocumentCommand =
                new SafeAsyncCommand<TInterfaceEntity>(EditDocumentAsync, CanEditDocument);
        }

        public ISafeAsyncCommand<TInterfaceEntity> CreateNewDocumentFromCommand { get; }

        public ISafeAsyncCommand<TInterfaceEntity> EditDocumentCommand { get; }

        public override MvvmCross.ViewModels.MvxInteraction<OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, ActionType>> OpenContextMenuInteraction { get; protected set; }

        public override void CreateContextMenu(TInterfaceEntity documentItemEntity)
        {
            // Computed once, then reused for the delete checks and as the anchor index in the
            // interaction args.
            var index = GetIndexFunc(documentItemEntity);

            var contextActionItemViewModels = new List<ContextActionItemViewModel<TInterfaceEntity, ActionType>>();

            // Entries are added in a fixed order: preview, send link, roll or unroll, duplicate,
            // edit, then delete or restore. Preview, when allowed, is always enabled.
            if (_availableActions.Contains(ActionType.PreviewDocument))
            {
                contextActionItemViewModels.Add(
                    new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                        documentItemEntity,
                        ActionType.PreviewDocument,
                        true));
            }

            // The command is refreshed, but the entry's enabled flag comes from calling
            // CanSendDocumentLink directly with the entity.
            if (_availableActions.Contains(ActionType.SendDocumentLink))
            {
                ((IRaiseCanExecuteChanged)SendDocumentLinkCommand).RaiseCanExecuteChanged();

                var canSendDocumentLink = CanSendDocumentLink(documentItemEntity);

                contextActionItemViewModels.Add(
                    new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                        documentItemEntity,
                        ActionType.SendDocumentLink,
                        canSendDocumentLink));
            }

            // Either action in the allow-list brings in the pair, and only one entry results: roll
            // when that command can run, otherwise unroll with its own check. For example, if only
            // RollDocument is allowed, a document that cannot be rolled still shows an unroll
            // entry, enabled only if unroll can run.
            if (_availableActions.Contains(ActionType.RollDocument)
                || _availableActions.Contains(ActionType.UnrollDocument))
            {
                ((IRaiseCanExecuteChanged)RollDocumentStatusCommand).RaiseCanExecuteChanged();
                ((IRaiseCanExecuteChanged)UnrollDocumentStatusCommand).RaiseCanExecuteChanged();

                var canRoll = RollDocumentStatusCommand.CanExecute(documentItemEntity);
                if (canRoll)
                {
                    contextActionItemViewModels.Add(
                        new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                            documentItemEntity,
                            ActionType.RollDocument,
                            canRoll));
                }
                else
                {
                    contextActionItemViewModels.Add(
                        new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                            documentItemEntity,
                            ActionType.UnrollDocument,
                            UnrollDocumentStatusCommand.CanExecute(documentItemEntity)));
                }
            }

            // Enabled through CanCreateNewDocumentFrom, which rejects only documents flagged
            // deleted.
            if (_availableActions.Contains(ActionType.CreateNewDocumentFrom))
            {
                ((IRaiseCanExecuteChanged)CreateNewDocumentFromCommand).RaiseCanExecuteChanged();

                contextActionItemViewModels.Add(
                    new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                        documentItemEntity,
                        ActionType.CreateNewDocumentFrom,
                        CreateNewDocumentFromCommand.CanExecute(documentItemEntity)));
            }

            // Enabled through CanEditDocument, which accepts only documents in the Created status.
            if (_availableActions.Contains(ActionType.EditDocument))
            {
                ((IRaiseCanExecuteChanged)EditDocumentCommand).RaiseCanExecuteChanged();

                contextActionItemViewModels.Add(
                    new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                        documentItemEntity,
                        ActionType.EditDocument,
                        EditDocumentCommand.CanExecute(documentItemEntity)));
            }

            // IsMarkedAsDeleted decides which entry appears. A document already marked deleted
            // gets the restore entry; any other document gets mark-as-deleted, enabled by
            // _canDelete and not by the delete command.
            if (_availableActions.Contains(ActionType.MarkDocumentAsDeleted)
                || _availableActions.Contains(ActionType.RestoreMarkAsDeletedDocument))
            {
                ((IRaiseCanExecuteChanged)DeleteItemCommand).RaiseCanExecuteChanged();
                ((IRaiseCanExecuteChanged)RestoreMarkAsDeletedDocumentStatusCommand).RaiseCanExecuteChanged();

                if (!IsMarkedAsDeleted(index))
                {
                    contextActionItemViewModels.Add(
                        new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                            documentItemEntity,
                            ActionType.MarkDocumentAsDeleted,
                            _canDelete(index)));
                }
                else
                {
                    contextActionItemViewModels.Add(
                        new ContextActionItemViewModel<TInterfaceEntity, ActionType>(
                            documentItemEntity,
                            ActionType.RestoreMarkAsDeletedDocument,
                            RestoreMarkAsDeletedDocumentStatusCommand.CanExecute(documentItemEntity)));
                }
            }

            var openContextMenuInteractionArgs =
                new OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, ActionType>(
                    index,
                    contextActionItemViewModels);

            // Nothing is raised while no interaction is assigned.
            OpenContextMenuInteraction?.Raise(openContextMenuInteractionArgs);
        }

        public override async Task<DocumentStateEntity<ActionType>> RequestDocumentStateAsync(TInterfaceEntity documentItemEntity, ActionType type)
        {
            // The facade is the ITradeDocumentsSyncFacade given to the constructor. The navigation
            // manager is resolved on every call, even for actions that do not navigate.
            var documentsSyncFacade = DocumentsItemsFacade as ITradeDocumentsSyncFacade;
            // Edit, duplicate and unhandled actions all return this unchanged state.
            var documentNewState = documentItemEntity.DocumentState;
            var navigationManager = BaseCompositionRoot.Container.Resolve<INavigationManager>();

            switch (type)
            {
                case ActionType.RollDocument:
                case ActionType.UnrollDocument:
                case ActionType.MarkDocumentAsDeleted:
                case ActionType.RestoreMarkAsDeletedDocument:
                    // Status actions pass the document's type along with its id and use the state
                    // the facade returns.
                    documentNewState = await documentsSyncFacade.RequestDocumentStateAsync(
                        documentItemEntity.Id,
                        type,
                        documentItemEntity.Type);
                    break;

                case ActionType.EditDocument:
                    // Loads the full document by type and id, opens the editor in Regular mode and
                    // awaits the entity it returns.
                    var editDocument = await documentsSyncFacade.GetDocumentAsync(
                        documentItemEntity.Type,
                        documentItemEntity.Id);
                    var editDocumentEventArgs = new EditDocumentEventArgs(EditingMode.Regular, editDocument);
                    var changedDocument = await navigationManager
                        .NavigateAsync<TradeDocumentEditDetailsViewModel, EditDocumentEventArgs, BaseTradeDocumentEntity>(
                            editDocumentEventArgs);

                    // A null result is treated as no change. A returned document is passed to the
                    // callback with the item's current index, so only that row is updated.
                    if (changedDocument != null)
                    {
                        var index = GetIndexFunc(documentItemEntity);

                        await _documentChangedPostFunc(index, changedDocument);
                    }
                    break;

                case ActionType.CreateNewDocumentFrom:
                    var createNewDocument = await documentsSyncFacade.GetDocumentAsync(
                        documentItemEntity.Type,
                        documentItemEntity.Id);
                    // Same editor and source document as edit, but in Duplicate mode.
                    var createNewDocumentEventArgs = new EditDocumentEventArgs(EditingMode.Duplicate, createNewDocument);
                    var duplicateResult = await navigationManager
                        .NavigateAsync<TradeDocumentEditDetailsViewModel, EditDocumentEventArgs, BaseTradeDocumentEntity>(
                            createNewDocumentEventArgs);

                    // A non-null result runs the reload command over the whole list; the source
                    // row's index is not used here.
                    if (duplicateResult != null)
                    {
                        await _reloadCommand.ExecuteAsync();
                    }

                    break;

                default:
                    documentNewState = documentItemEntity.DocumentState;
                    break;
            }

            return documentNewState;
        }

        /// <summary>
        /// Each entry type maps to one command. MarkDocumentAsDeleted is the only synchronous,
        /// index-based call, and unknown types do nothing.
        /// </summary>
        public override async Task OnMenuItemSelectedAsync(ContextMenuItemSelectedArgs<TInterfaceEntity, ActionType> args)
        {
            switch (args.Type)
            {
                case ActionType.PreviewDocument:
                    await SelectItemFunc(args.Entity);
                    break;
                case ActionType.RollDocument:
                    await RollDocumentStatusCommand.ExecuteAsync(args.Entity);
                    break;
                case ActionType.UnrollDocument:
                    await UnrollDocumentStatusCommand.ExecuteAsync(args.Entity);
                    break;
                case ActionType.MarkDocumentAsDeleted:
                    var index = GetIndexFunc(args.Entity);
                    DeleteItemCommand.Execute(index);
                    break;
                case ActionType.RestoreMarkAsDeletedDocument:
                    await RestoreMarkAsDeletedDocumentStatusCommand.ExecuteAsync(args.Entity);
                    break;
                case ActionType.SendDocumentLink:
                    await SendDocumentLinkCommand.ExecuteAsync(args.Entity);
                    break;
                case ActionType.CreateNewDocumentFrom:
                    await CreateNewDocumentFromCommand.ExecuteAsync(args.Entity);
                    break;
                case ActionType.EditDocument:
                    await EditDocumentCommand.ExecuteAsync(args.Entity);
                    break;
            }
        }

        #region CanExecute

        /// <summary>
        /// Duplicating is refused only for documents flagged deleted; every other status allows it.
        /// </summary>
        private static bool CanCreateNewDocumentFrom(TInterfaceEntity entity)
        {
            return !entity.DocumentState.CompositeStateEntity.IsDeleted;
        }

        private Task CreateNewDocumentFromAsync(TInterfaceEntity entity)
        {
            return ExecuteChangeDocumentStatusAsync(entity, ActionType.CreateNewDocumentFrom);
        }

        /// <summary>
        /// Only documents in the Created status can be edited; any other status disables the edit
        /// entry.
        /// </summary>
        private static bool CanEditDocument(TInterfaceEntity entity)
        {
            return entity.DocumentState.CompositeStateEntity.CompositeStatus ==
                   Data.Enums.Catalog.DocumentCompositeState.Created;
        }

        /// <summary>
        /// Navigation and the row update happen in the EditDocument branch of
        /// RequestDocumentStateAsync.
        /// </summary>
        private Task EditDocumentAsync(TInterfaceEntity entity)
        {
            return ExecuteChangeDocumentStatusAsync(entity, ActionType.EditDocument);
        }

        #endregion
    }
}
