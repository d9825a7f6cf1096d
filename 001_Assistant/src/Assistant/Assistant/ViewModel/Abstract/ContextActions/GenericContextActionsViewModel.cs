/*
 * Base for context-action view models: it turns the two abstract operations, building a menu for
 * an entity and reacting to a chosen item, into bindable commands. A view executes
 * CreateContextMenuCommand, and the subclass then raises OpenContextMenuInteraction with the
 * items. The selection comes back through MenuItemSelectedCommand. The dialog service is only
 * stored here for subclasses to use.
 */
using System.Threading.Tasks;
using Assistant.EventArgs;
using Assistant.ViewModel.Abstract.ContextActions.Items;
using RENRILIO.Commands;
using RENRILIO.ViewModel;
using RENRILIO.Dialog;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract.ContextActions
{
    public abstract class GenericContextActionsViewModel<TEntity, TContextItemViewModel, TInteractionArgs, TActionType>
         : MvxNotifyPropertyChanged, IGenericContextActionsViewModel<TEntity, TContextItemViewModel, TInteractionArgs, TActionType>
        where TEntity : class
        where TContextItemViewModel : GenericContextActionItemViewModel<TEntity, TActionType>
        where TInteractionArgs : OpenContextMenuInteractionArgs<TEntity, TContextItemViewModel, TActionType>
        where TActionType : struct
    {
        #region Implementation of IDocumentsContextActionsViewModel<TEntity,TActionType>

        public abstract MvxInteraction<TInteractionArgs> OpenContextMenuInteraction { get; protected set; }

        public abstract void CreateContextMenu(TEntity entity);

        public abstract Task OnMenuItemSelectedAsync(ContextMenuItemSelectedArgs<TEntity, TActionType> args);

        #endregion

        protected GenericContextActionsViewModel(IDialog dialog)
        {
            Dialog = dialog;

            // Method groups bind to the overridden implementations, so subclasses never have to
            // create commands themselves.
            CreateContextMenuCommand = new SafeCommand<TEntity>(CreateContextMenu);
            // Selection handling is asynchronous, so it goes through the async command variant.
            MenuItemSelectedCommand = new SafeAsyncCommand<ContextMenuItemSelectedArgs<TEntity, TActionType>>(OnMenuItemSelectedAsync);
        }

        #region Implementation of IGenericContextActionsViewModel<TEntity,TActionType>

        public IDialog Dialog { get; }

        public ISafeAsyncCommand<ContextMenuItemSelectedArgs<TEntity, TActionType>> MenuItemSelectedCommand { get; }

        public ISafeCommand<TEntity> CreateContextMenuCommand { get; }

        #endregion
    }
}
