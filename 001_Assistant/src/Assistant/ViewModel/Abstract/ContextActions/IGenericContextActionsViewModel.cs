/*
 * Declares a generic context menu contract for view models. It builds a menu for an entity,
 * exposes an interaction that carries the menu arguments, and handles the selected item
 * asynchronously. TActionType must be a value type, such as an enum.
 */
using System.Threading.Tasks;
using Assistant.EventArgs;
using Assistant.ViewModel.Abstract.ContextActions.Items;
using RENRILIO.Commands;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract.ContextActions;

public interface IGenericContextActionsViewModel<TEntity, TContextItemViewModel, TInteractionArgs, TActionType> : IMvxNotifyPropertyChanged
    where TEntity : class
    where TContextItemViewModel : GenericContextActionItemViewModel<TEntity, TActionType>
    where TInteractionArgs : OpenContextMenuInteractionArgs<TEntity, TContextItemViewModel, TActionType>
    where TActionType : struct
{
    MvvmCross.ViewModels.MvxInteraction<TInteractionArgs> OpenContextMenuInteraction { get; }

    /// <summary>
    /// The selection arrives as ContextMenuItemSelectedArgs, holding the entity and its action
    /// type, the same type OnMenuItemSelectedAsync takes.
    /// </summary>
    ISafeAsyncCommand<ContextMenuItemSelectedArgs<TEntity, TActionType>> MenuItemSelectedCommand { get; }

    ISafeCommand<TEntity> CreateContextMenuCommand { get; }

    void CreateContextMenu(TEntity entity);

    Task OnMenuItemSelectedAsync(ContextMenuItemSelectedArgs<TEntity, TActionType> args);
}
