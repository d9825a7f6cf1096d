namespace Assistant.ViewModel.Abstract;

using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENRILIO.Commands;
using Data.Entities;
using Facades.Removable;
using InteractionRequests;
using RENRILIO.ViewModel;
using Collections;
using RENRILIO.Data.Entities;
using RENRILIO.Localization.ViewModels;
using RENRILIO.Localization.Messages;
using MvvmCross.ViewModels;
using RENRILIO.Extensions;

public abstract partial class ChildWithRemovableItemsViewModel<TItemViewModel, TRemovableItemViewModel> : ChildViewModel, ISupportDeleteItem<TRemovableItemViewModel>, IRemoveAllItemsViewModel
    where TItemViewModel : MvxItemViewModel
    where TRemovableItemViewModel : IRemovableItemViewModel
{
    private readonly MvxInteraction<DeletedItemRequest<TRemovableItemViewModel>> _itemDeletedInteraction;
    private readonly IRemovableItemsFacade _removableItemsFacade;

    protected ChildWithRemovableItemsViewModel(IRemovableItemsFacade removableItemsFacade)
    {
        _removableItemsFacade = removableItemsFacade;

        // The index is checked again inside DeleteItemAsync, so a stale CanDelete result does
        // nothing.
        DeleteItemCommand = new SafeCommand<int>(DeleteItemAsync, CanDelete);
        DeleteAllCommand = new SafeAsyncCommand(DeleteAllItemsAsync);
        UndoDeleteCommand = new SafeCommand(UndoDelete, CanUndoDelete);
        SelectItemCommand = new SafeAsyncCommand<TItemViewModel>(SelectItemAsync);
        _itemDeletedInteraction = new MvxInteraction<DeletedItemRequest<TRemovableItemViewModel>>();
        ItemsCollection = new SafeObservableCollection<TItemViewModel>();
    }

    /// <summary>
    /// The request made to delete an item.
    /// </summary>
    protected DeletedItemRequest<TRemovableItemViewModel>? DeleteItemRequest { get; set; }

    /// <summary>
    /// Flattens the results of invoking the <see cref="Enumerable.ElementAtOrDefault{TSource}(IEnumerable{TSource}, Int32)"/> extension method on the given arguments.
    /// </summary>
    /// <param name="index">The zero-based index of the element to get.</param>
    /// <returns>The corresponding item to the position or null.</returns>
    protected virtual TItemViewModel? GetElementAtSafe(int index) => index >= ItemsCollection.Count ? default : ItemsCollection.ElementAt(index);

    /// <summary>
    /// Collection of <typeparamref name="TItemViewModel"/>.
    /// </summary>
    public SafeObservableCollection<TItemViewModel> ItemsCollection { get; }

    /// <summary>
    /// The command to delete an item.
    /// </summary>
    public ISafeCommand<int> DeleteItemCommand { get; }

    /// <summary>
    /// The command to delete all the items.
    /// </summary>
    public ISafeAsyncCommand DeleteAllCommand { get; }

    /// <summary>
    /// The command to undo the delete of an item.
    /// </summary>
    public ISafeCommand UndoDeleteCommand { get; }

    /// <summary>
    /// The command to select the tapped item of the list.
    /// </summary>
    public ISafeAsyncCommand<TItemViewModel> SelectItemCommand { get; }

    /// <summary>
    /// To request the deletion of an item.
    /// </summary>
    public IMvxInteraction<DeletedItemRequest<TRemovableItemViewModel>> ItemDeletedInteraction => _itemDeletedInteraction;

    /// <summary>
    /// The title of the remove all confirmation dialog.
    /// </summary>
    public virtual string RemoveAllConfirmationTitle { get; }

    /// <summary>
    /// To invoke the remove all items confirmation dialog and afterwards, to remove all items.
    /// </summary>
    public async Task DeleteAllItemsAsync()
    {
        // Items are removed only when the confirmation dialog returns true. A dismissed or
        // negative answer leaves the list unchanged.
        if (await NavigationManager.NavigateAsync<YesNoConfirmationDialogViewModel, string, bool>(RemoveAllConfirmationTitle))
            await this.OnDeleteAllItemsAsync();
    }

    /// <summary>
    /// To remove all the <typeparamref name="TItemViewModel"/> from the <see cref="ItemsCollection"/>.
    /// </summary>
    protected virtual async Task OnDeleteAllItemsAsync() => await _removableItemsFacade.RemoveAllItemsAsync();

    /// <summary>
    /// To evaluate whether a <see cref="DeleteItemCommand"/> can execute or not.
    /// </summary>
    /// <param name="index">The zero-based index of the element to get.</param>
    /// <returns>Whether the delete command can execute or not.</returns>
    protected virtual bool CanDelete(int index) => GetElementAtSafe(index) is IRemovableItemViewModel;

    /// <summary>
    /// Base handling runs first, then each item is relocalized. The title is raised last so the
    /// dialog text follows the new language.
    /// </summary>
    protected override void OnLanguageChanged(LanguageChangedMessage languageChangedMessage)
    {
        base.OnLanguageChanged(languageChangedMessage);

        this.CallOnLanguageChangedPerItem();

        RaisePropertyChanged(nameof(RemoveAllConfirmationTitle));
    }

    protected virtual void CallOnLanguageChangedPerItem()
    {
        foreach (TItemViewModel item in ItemsCollection)
        {
            if (item is MvxLocalizableItemViewModel localizableItemViewModel)
            {
                localizableItemViewModel.OnLanguageChanged();
            }
        }
    }

    /// <summary>
    /// To select the tapped item.
    /// </summary>
    /// <param name="itemViewModel">The tapped <typeparamref name="TItemViewModel"/> with the achieved <typeparamref name="TRemovableItemViewModel"/> but theoretically could be any item type.</param>
    protected virtual Task SelectItemAsync(TItemViewModel itemViewModel) => Task.CompletedTask;

    /// <summary>
    /// To tell the <see cref="_removableItemsFacade"/> to perform an asynchronous delete operation.
    /// </summary>
    /// <param name="removableItemViewModel">The item to delete.</param>
    /// <param name="cancellationToken">The delete operation cancellation.</param>
    protected virtual void OnDeleteAsync(TRemovableItemViewModel removableItemViewModel, CancellationToken cancellationToken) => _removableItemsFacade.RemoveItemAsync(removableItemViewModel.Id, cancellationToken, this.OnItemDeleted);

    /// <summary>
    /// Passed to the facade as the completion callback. It clears the pending request, which
    /// disables undo and re-evaluates both commands.
    /// </summary>
    protected void OnItemDeleted() => this.RestoreDefaultValues();

    /// <summary>
    /// Undo is possible only while a request holds both a position and the deleted item.
    /// </summary>
    protected bool CanUndoDelete() => this.DeleteItemRequest?.ItemPosition.HasValue is true && this.DeleteItemRequest?.DeletedItem is not null;

    /// <summary>
    /// Indexes that do not hold a TRemovableItemViewModel are ignored, including indexes past the
    /// end.
    /// </summary>
    private void DeleteItemAsync(int index)
    {
        if (this.GetElementAtSafe(index) is not TRemovableItemViewModel removableItemViewModel)
            return;

        var deleteCancellationTokenSource = new CancellationTokenSource();
        // The request and its token source are stored and raised before the delete starts. This
        // lets the view offer undo, and UndoDelete can cancel the same token.
        this.DeleteItemRequest = new DeletedItemRequest<TRemovableItemViewModel>(index, removableItemViewModel, deleteCancellationTokenSource);
        _itemDeletedInteraction.Raise(this.DeleteItemRequest);
        this.UndoDeleteCommand.RaiseCanExecuteChanged();
        this.OnDeleteAsync(removableItemViewModel, deleteCancellationTokenSource.Token);
    }

    private void RestoreDefaultValues()
    {
        this.DeleteItemRequest?.RestoreDefaultValues();
        this.UndoDeleteCommand.RaiseCanExecuteChanged();
        this.DeleteItemCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Cancelling the token stops the pending delete. With no request, only the command states are
    /// refreshed.
    /// </summary>
    private void UndoDelete()
    {
        this.DeleteItemRequest?.DeleteCancellationTokenSource?.Cancel();
        this.RestoreDefaultValues();
    }
}
