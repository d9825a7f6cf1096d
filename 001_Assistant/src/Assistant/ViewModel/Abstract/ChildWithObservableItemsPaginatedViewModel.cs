namespace Assistant.ViewModel.Abstract;

using System.Threading.Tasks;
using RENRILIO.Commands;
using RENRILIO.ViewModel;
using Facades.Observable;
using InteractionRequests;
using MvvmCross.ViewModels;

public abstract partial class ChildWithObservableItemsPaginatedViewModel<TEntity, TObservableItemsFacade, TItemViewModel, TObservableItemViewModel> : ChildWithRemovableItemsPaginatedViewModel<TEntity, TObservableItemsFacade, TItemViewModel, TObservableItemViewModel>, ISupportActionOnObservableItem<TObservableItemViewModel>
    where TEntity : class
    where TObservableItemsFacade : IObservableItemsFacade<TEntity>
    where TItemViewModel : MvxItemViewModel
    where TObservableItemViewModel : IObservableItemViewModel
{
    private readonly MvxInteraction<ActionableItemRequest<TObservableItemViewModel>> _actionableItemInteraction;

    protected ChildWithObservableItemsPaginatedViewModel(TObservableItemsFacade observableItemsFacade) : base(observableItemsFacade)
    {
        _actionableItemInteraction = new MvxInteraction<ActionableItemRequest<TObservableItemViewModel>>();

        // The command parameter is a list index. CanAddHistoryItemToCart gates it, and an index
        // with no matching item does nothing.
        ActionOnItemCommand = new SafeAsyncCommand<int>(AddHistoryItemToCartAsync, CanAddHistoryItemToCart);
    }

    /// <inheritdoc/>
    public abstract bool IsSelectionMode { get; }

    /// <inheritdoc/>
    public IMvxInteraction<ActionableItemRequest<TObservableItemViewModel>> ActionableItemInteraction
    {
        get => _actionableItemInteraction;
    }

    /// <inheritdoc/>
    protected ActionableItemRequest<TObservableItemViewModel> ActionableItemRequest { get; set; }

    /// <inheritdoc/>
    public ISafeAsyncCommand<int> ActionOnItemCommand { get; }

    /// <summary>
    /// The item is added to the cart before the request is stored and raised, so the view only
    /// reacts after the add completes. If AddItemToCartAsync throws, no interaction is raised.
    /// </summary>
    private async Task AddHistoryItemToCartAsync(int index)
    {
        TObservableItemViewModel observableItemViewModel;

        if (TryGetElementAtOrDefault(index, out observableItemViewModel))
        {
            await AddItemToCartAsync(observableItemViewModel);

            ActionableItemRequest = new ActionableItemRequest<TObservableItemViewModel>(observableItemViewModel);

            _actionableItemInteraction.Raise(ActionableItemRequest);
        }
    }

    /// <summary>
    /// To get the <typeparamref name="TObservableItemViewModel"/> at the position, if there is one.
    /// </summary>
    /// <param name="index">The zero-based index of the element to get.</param>
    /// <param name="observableItemViewModel">The found item or default.</param>
    protected bool TryGetElementAtOrDefault(int index, out TObservableItemViewModel observableItemViewModel)
    {
        // The match fails for a null item, an index outside the list, or an item of another type.
        // In those cases the out value is default and the result is false.
        if (GetElementAtSafe(index) is TObservableItemViewModel item)
        {
            observableItemViewModel = item;
            return true;
        }

        observableItemViewModel = default;
        return false;
    }

    /// <summary>
    /// To add item to cart.
    /// </summary>
    /// <param name="observableItemViewModel">The corresponding <see cref="IObservableItemViewModel"/> to add to cart.</param>
    protected abstract Task AddItemToCartAsync(TObservableItemViewModel observableItemViewModel);

    /// <summary>
    /// To evaluate whether a handler can execute or not.
    /// </summary>
    /// <param name="index">The zero-based index of the element to get.</param>
    protected abstract bool CanAddHistoryItemToCart(int index);
}
