/*
 * Abstract base for a document list's context-action view model that bundles what a context menu
 * needs: a dialog, the observable items facade and four delegates supplied by the owning list. Two
 * delegates handle posting a state change and selecting an item; the other two map between an item
 * and its int position. The constructor only stores these and creates the interaction used to open
 * the context menu. Subclasses decide how a chosen action type becomes a DocumentStateEntity and
 * how the status change is carried out.
 */
using System;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.EventArgs;
using Assistant.Facades.Observable;
using Assistant.ViewModel.Abstract.ContextActions;
using Assistant.ViewModel.Documents.ContextActions;
using RENRILIO.Dialog;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract.Documents.ContextActions
{
    public abstract class ContextActionsAwareViewModel<TEntity, TInterfaceEntity, TActionType> :
        GenericContextActionsViewModel<
            TInterfaceEntity,
            ContextActionItemViewModel<TInterfaceEntity, TActionType>,
            OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, TActionType>,
            TActionType>,
        IContextActionsAwareViewModel<TInterfaceEntity, TActionType>
        where TActionType : struct
        where TEntity : class, IDocumentItemEntity<TActionType>
        where TInterfaceEntity : class, IDocumentItemEntity<TActionType>
    {
        protected ContextActionsAwareViewModel(
            IDialog dialog,
            IObservableItemsFacade<TEntity> documentsItemsFacade,
            Func<DocumentStateEntity<TActionType>, TInterfaceEntity, int, Task> documentStateChangePostFunc,
            Func<TInterfaceEntity, Task> selectItemFunc,
            Func<int, TInterfaceEntity> getEntityFunc,
            Func<TInterfaceEntity, int> getIndexFunc) : base(dialog)
        {
            Dialog = dialog;
            DocumentsItemsFacade = documentsItemsFacade;
            DocumentStateChangePostFunc = documentStateChangePostFunc;
            SelectItemFunc = selectItemFunc;
            GetIndexFunc = getIndexFunc;
            GetEntityFunc = getEntityFunc;
            // Created in the constructor, so the interaction already exists when a view binds to
            // it; it is never replaced afterwards.
            OpenContextMenuInteraction = new MvxInteraction<OpenDocumentsContextMenuInteractionArgs<TInterfaceEntity, TActionType>>();
        }

        public IDialog Dialog { get; }

        public IObservableItemsFacade<TEntity> DocumentsItemsFacade { get; }

        public Func<DocumentStateEntity<TActionType>, TInterfaceEntity, int, Task> DocumentStateChangePostFunc { get; }

        public Func<TInterfaceEntity, Task> SelectItemFunc { get; }

        /// <summary>
        /// GetIndexFunc and GetEntityFunc are the two directions of the same item/position mapping,
        /// and the owning list supplies both.
        /// </summary>
        public Func<TInterfaceEntity, int> GetIndexFunc { get; }

        public Func<int, TInterfaceEntity> GetEntityFunc { get; }

        /// <summary>
        /// Subclasses build the state entity for one item and one action type;
        /// DocumentStateChangePostFunc has a matching state-entity parameter.
        /// </summary>
        public abstract Task<DocumentStateEntity<TActionType>> RequestDocumentStateAsync(TInterfaceEntity documentItemEntity, TActionType type);

        /// <summary>
        /// Subclasses carry out the status change for the item and action type, using the stored
        /// delegates and facade as needed.
        /// </summary>
        public abstract Task ExecuteChangeDocumentStatusAsync(TInterfaceEntity documentItemEntity, TActionType type);
    }
}
