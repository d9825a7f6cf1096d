/*
 * Shared base for document lists whose items can be rolled, unrolled, marked deleted and restored.
 * The constructor wires the roll, unroll and restore commands to checks on the document's
 * composite state, and to short handlers that all funnel into ExecuteChangeDocumentStatusAsync.
 * That method asks the subclass's RequestDocumentStateAsync for the new state and passes it, with
 * the item's index, to the injected post callback. Deletion itself is an injected index-based
 * command and is not built here.
 */
using System;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Facades.Observable;
using Assistant.Resources;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.IoC.Abstract;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.Abstract.Documents.ContextActions
{
    public abstract class RemovableDocumentsContextActionsAwareViewModel<TEntity, TInterfaceEntity> : ContextActionsAwareViewModel<TEntity, TInterfaceEntity, ActionType>
        where TEntity : DocumentItemEntity<ActionType>
        where TInterfaceEntity : class, IDocumentItemEntity<ActionType>
    {
        protected RemovableDocumentsContextActionsAwareViewModel(
            IDialog dialog,
            IObservableItemsFacade<TEntity> documentsItemsFacade,
            ISafeCommand<int> deleteItemCommand,
            Func<DocumentStateEntity<ActionType>, TInterfaceEntity, int, Task> documentStateChangePostFunc,
            Func<TInterfaceEntity, Task> selectItemFunc,
            Func<int, TInterfaceEntity> getEntityFunc,
            Func<TInterfaceEntity, int> getIndexFunc)
            : base(
                dialog,
                documentsItemsFacade,
                documentStateChangePostFunc,
                selectItemFunc,
                getEntityFunc,
                getIndexFunc)
        {
            // Stored as given; subclasses both check and execute it with a list index rather than
            // an entity.
            DeleteItemCommand = deleteItemCommand;

            RollDocumentStatusCommand =
                new SafeAsyncCommand<TInterfaceEntity>(RollDocumentStatusAsync, CanRollDocument);
            UnrollDocumentStatusCommand =
                new SafeAsyncCommand<TInterfaceEntity>(UnrollDocumentStatusAsync, CanUnrollDocument);
            RestoreMarkAsDeletedDocumentStatusCommand =
                new SafeAsyncCommand<TInterfaceEntity>(
                    RestoreMarkAsDeletedDocumentStatusAsync,
                    CanRestoreMarkAsDeletedDocumentStatus);
        }

        public ISafeCommand<int> DeleteItemCommand { get; }

        public ISafeAsyncCommand<TInterfaceEntity> RollDocumentStatusCommand { get; }

        public ISafeAsyncCommand<TInterfaceEntity> UnrollDocumentStatusCommand { get; }

        public ISafeAsyncCommand<TInterfaceEntity> RestoreMarkAsDeletedDocumentStatusCommand { get; }

        #region Methods

        /// <summary>
        /// Looks up the entity at the index and compares its composite status with Deleted; a null
        /// composite state counts as not deleted.
        /// </summary>
        public bool IsMarkedAsDeleted(int index)
        {
            var document = GetEntityFunc(index);

            return document.DocumentState.CompositeStateEntity?.CompositeStatus ==
                   Data.Enums.Catalog.DocumentCompositeState.Deleted;
        }

        #endregion

        #region CanExecute

        /// <summary>
        /// Only a document in the Created status can be rolled; a missing composite state yields
        /// false.
        /// </summary>
        protected static bool CanRollDocument(TInterfaceEntity entity)
        {
            return entity.DocumentState.CompositeStateEntity?.CompositeStatus ==
                   Data.Enums.Catalog.DocumentCompositeState.Created;
        }

        protected Task RollDocumentStatusAsync(TInterfaceEntity entity)
        {
            return ExecuteChangeDocumentStatusAsync(entity, ActionType.RollDocument);
        }

        /// <summary>
        /// Rolled is the only status that allows unrolling.
        /// </summary>
        protected static bool CanUnrollDocument(TInterfaceEntity entity)
        {
            return entity.DocumentState.CompositeStateEntity.CompositeStatus ==
                   Data.Enums.Catalog.DocumentCompositeState.Rolled;
        }

        protected Task UnrollDocumentStatusAsync(TInterfaceEntity entity)
        {
            return ExecuteChangeDocumentStatusAsync(entity, ActionType.UnrollDocument);
        }

        /// <summary>
        /// Relies on the IsDeleted flag rather than a CompositeStatus comparison, so it follows
        /// whatever that property reports.
        /// </summary>
        protected bool CanRestoreMarkAsDeletedDocumentStatus(TInterfaceEntity entity)
        {
            return entity.DocumentState.CompositeStateEntity.IsDeleted;
        }

        protected Task RestoreMarkAsDeletedDocumentStatusAsync(TInterfaceEntity entity)
        {
            return ExecuteChangeDocumentStatusAsync(entity, ActionType.RestoreMarkAsDeletedDocument);
        }

        #endregion

        #region Services
        /// <summary>
        /// The order matters: the new state is requested first, and the index is read only after
        /// that await. The callback therefore receives the item's position at that moment.
        /// </summary>
        public override async Task ExecuteChangeDocumentStatusAsync(
            TInterfaceEntity documentItemEntity,
            ActionType type)
        {
            try
            {
                var documentNewState = await RequestDocumentStateAsync(documentItemEntity, type);

                var index = GetIndexFunc(documentItemEntity);

                await DocumentStateChangePostFunc(documentNewState, documentItemEntity, index);
            }
            catch (DocumentFailedToChangeStatusException)
            {
                // A failed status change becomes an error dialog. The action's description is
                // lower-cased and formatted with the document name into the localized message. For
                // example, an action described as "Roll" on a document named "N-5" fills the
                // message with "roll" and "N-5".
                var actionName = type.GetDescription().ToLower();
                
                var errorMessage = string
                    .Format(
                        Strings.DocumentFailedToChangeStatusErrorText,
                        actionName,
                        documentItemEntity.Name);

                await Dialog.ShowAsync(Strings.ErrorTitle, errorMessage, "Ок");
            }
            catch (UserAccessDeniedException exception)
            {
                // Access denial is passed to the exception's own handler, together with a
                // navigation manager taken from the global container. Any other exception
                // propagates to the caller.
                var navigationManager = BaseCompositionRoot.Container.Resolve<INavigationManager>();
                await exception.HandleAndNavigateAsync(navigationManager);
            }
        }
        #endregion
    }
}
