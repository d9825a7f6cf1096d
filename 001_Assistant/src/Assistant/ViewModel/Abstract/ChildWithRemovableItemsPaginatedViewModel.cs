namespace Assistant.ViewModel.Abstract;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Collections;
using RENRILIO.Commands;
using Data.Entities;
using RENRILIO.Exceptions;
using RENRILIO.ViewModel;
using EventArgs;
using RENRILIO.Extensions;
using RENRILIO.Localization.ViewModels;
using Facades.Observable;
using RENRILIO.Data.Entities;

public abstract class ChildWithRemovableItemsPaginatedViewModel<TEntity, TObservableItemsFacade, TItemViewModel, TRemovableItemViewModel> : ChildWithRemovableItemsViewModel<TItemViewModel, TRemovableItemViewModel>
    where TEntity : class
    where TObservableItemsFacade : IObservableItemsFacade<TEntity>
    where TItemViewModel : MvxItemViewModel
    where TRemovableItemViewModel : IRemovableItemViewModel
{
    private readonly TObservableItemsFacade _observableItemsFacade;

    protected ChildWithRemovableItemsPaginatedViewModel(TObservableItemsFacade observableItemsFacade) : base(observableItemsFacade)
    {
        _observableItemsFacade = observableItemsFacade;

        // The subscription is tied to Disposables, so the facade's CollectionChanged handler is
        // removed when this view model's disposables are disposed.
        _observableItemsFacade.SubscribeToEvent<TObservableItemsFacade, PaginatedCollectionChangedEventArgs<TEntity>, EventHandler<PaginatedCollectionChangedEventArgs<TEntity>>>(
            OnCollectionChanged,
            (service, handler) => service.CollectionChanged += handler,
            (service, handler) => service.CollectionChanged -= handler).DisposeWith(Disposables);

        LoadNextPageCommand = new SafeAsyncCommand(LoadNextPageAsync, CanLoadNextPage);

        PaginatedItemsCollection = new SafeObservableCollection<TItemViewModel>();
    }

    /// <summary>
    /// The command to load the next page.
    /// </summary>
    public ISafeAsyncCommand LoadNextPageCommand { get; }
    /// <summary>
    /// The collection of <typeparamref name="TItemViewModel"/>.
    /// </summary>
    public SafeObservableCollection<TItemViewModel> PaginatedItemsCollection { get; }

    /// <summary>
    /// Indicates whether there is a new page to display or not.
    /// </summary>
    public bool HasNextPage
    {
        get
        {
            TObservableItemsFacade b = _observableItemsFacade;
            return b.Entities.HasNextPage;
        }
    }

    /// <summary>
    /// The current page loaded.
    /// </summary>
    protected int CurrentPageIndex
    {
        get
        {
            TObservableItemsFacade b = _observableItemsFacade;
            return b.Entities.CurrentPageIndex;
        }
    }

    /// <summary>
    /// To get from the <see cref="_observableItemsFacade"/> the next page entity collection as <typeparamref name="TItemViewModel"/> paginated collection.
    /// </summary>
    /// <param name="pageIndexToLoad">The page index to load.</param>
    protected virtual async Task<PaginatedDataEntity<TItemViewModel>> FetchDataAsync(int pageIndexToLoad = default)
    {
        // The returned page always carries an empty item list, and callers here discard it. New
        // items reach PaginatedItemsCollection through the CollectionChanged handler, not through
        // this return value.
        PaginatedDataEntity<TEntity> entity = await this.GetPaginatedDataEntityAsync(pageIndexToLoad).ConfigureAwait(false);

        return new PaginatedDataEntity<TItemViewModel>(
              entity.PageIndex
            , entity.TotalPages
            , entity.TotalCount
            , entity.HasPreviousPage
            , entity.HasNextPage
            , Enumerable.Empty<TItemViewModel>());
    }

    /// <summary>
    /// To get from the <see cref="_observableItemsFacade"/> the next page entity collection.
    /// </summary>
    /// <param name="pageIndexToLoad">The page index to load.</param>
    protected abstract Task<PaginatedDataEntity<TEntity>> GetPaginatedDataEntityAsync(int pageIndexToLoad = default);

    /// <summary>
    /// To get the collection of the children of initialized by <typeparamref name="TItemViewModel"/>.
    /// </summary>
    /// <param name="entities">The entities to initialize the new items.</param>
    protected abstract IList<TItemViewModel> GetItemViewModelsCollection(IEnumerable<TEntity> entities);

    /// <summary>
    /// The facade is cleared before the base refresh, so cached entities are gone even when the
    /// call then throws. The offline check comes last, so going offline still empties the list and
    /// then surfaces NoInternetException.
    /// </summary>
    protected override async Task RefreshAsync()
    {
        TObservableItemsFacade b = _observableItemsFacade;
        b.Clear();
        await base.RefreshAsync();
        if (!ConnectivityService.IsInternetConnected) throw new NoInternetException(string.Empty, this.GetType());
    }

    /// <summary>
    /// This uses PaginatedItemsCollection instead of ItemsCollection. ElementAtOrDefault returns
    /// default for a negative or out-of-range index.
    /// </summary>
    protected override TItemViewModel GetElementAtSafe(int index) => PaginatedItemsCollection.ElementAtOrDefault(index);

    /// <summary>
    /// To invoke OnLanguageChanged in every item in the <see cref="PaginatedItemsCollection"/> if supported.
    /// </summary>
    protected override void CallOnLanguageChangedPerItem()
    {
        foreach (TItemViewModel item in PaginatedItemsCollection)
        {
            if (item is MvxLocalizableItemViewModel localizableItemViewModel)
            {
                localizableItemViewModel.OnLanguageChanged();
            }
        }
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        TObservableItemsFacade b = _observableItemsFacade;
        // With no cached entities, the first page is fetched using the default page index.
        // Otherwise the item view models are rebuilt from the facade's cached entities without a
        // fetch.
        if (b.Entities.Count <= 0)
        {
            await this.FetchDataAsync();
        }
        else
        {
            TObservableItemsFacade b2 = _observableItemsFacade;
            PaginatedExtendedObservableCollection<TEntity> entities = b2.Entities;
            IList<TItemViewModel> list = this.GetItemViewModelsCollection(entities);
            this.PaginatedItemsCollection.ReplaceWith(list);
        }
    }

    /// <summary>
    /// Handler to fire when <see cref="PaginatedItemsCollection"/> is added with the new items.
    /// </summary>
    /// <param name="args">The event args.</param>
    protected virtual void OnCollectionChangedAdd(PaginatedCollectionChangedEventArgs<TEntity> args)
    {
        List<TEntity> entities = args.NotifyCollectionChangedEventArgs.NewItems.Cast<TEntity>().ToList();
        IList<TItemViewModel> collection = GetItemViewModelsCollection(entities);
        // One entity inserted at index 0 into a non-empty list is treated as a prepend and goes to
        // the top. Every other add is appended. For example, a batch of three entities, or one
        // entity at index 5, is added at the end.
        if (args.NotifyCollectionChangedEventArgs.NewItems!.Count is not 1 || args.NotifyCollectionChangedEventArgs.NewStartingIndex is not 0 || PaginatedItemsCollection.Count <= 0 || collection.Count is not 1)
        {
            PaginatedItemsCollection.AddRange(collection);

            return;
        }

        PaginatedItemsCollection.Insert(0, collection.First());
    }

    /// <summary>
    /// Handler to fire when <see cref="PaginatedItemsCollection"/> is removed an item.
    /// </summary>
    /// <param name="args">The event args.</param>
    protected virtual void OnCollectionChangedRemove(PaginatedCollectionChangedEventArgs<TEntity> args)
    {
        // Items that are not TRemovableItemViewModel at or before OldStartingIndex shift the
        // target position. Example: with such items at positions 0 and 2 and OldStartingIndex 3,
        // the count is 2, so the item at index 5 is removed.
        int numberOfAlreadyAddedItemsThatHaveNotTheRemovableItemViewModel = PaginatedItemsCollection.Count(_ => _ is not TRemovableItemViewModel && PaginatedItemsCollection.IndexOf(_) <= args.NotifyCollectionChangedEventArgs.OldStartingIndex);
        int index = numberOfAlreadyAddedItemsThatHaveNotTheRemovableItemViewModel == default ? args.NotifyCollectionChangedEventArgs.OldStartingIndex : args.NotifyCollectionChangedEventArgs.OldStartingIndex + numberOfAlreadyAddedItemsThatHaveNotTheRemovableItemViewModel;
        TItemViewModel? item = PaginatedItemsCollection.ElementAtOrDefault(index);
        // An index past the end gives null, and then nothing is removed.
        if (item is not null)
        {
            PaginatedItemsCollection.Remove(item);
        }
    }

    /// <summary>
    /// Handler to fire when <see cref="PaginatedItemsCollection"/> is reset.
    /// </summary>
    /// <param name="args">The event args.</param>
    protected virtual void OnCollectionChangedReset(PaginatedCollectionChangedEventArgs<TEntity> args)
        => PaginatedItemsCollection.Clear();

    private async Task LoadNextPageAsync()
    {
        // A CurrentPageIndex of -1 means the facade has no page index. In that case the next page
        // is derived from the item count instead.
        if (CurrentPageIndex is not -1)
        {
            TObservableItemsFacade observableItemsFacade = _observableItemsFacade;
            int pageIndexToLoad = observableItemsFacade.Entities.CurrentPageIndex + 1;
            await FetchDataAsync(pageIndexToLoad);
        }
        else
        {
            // The division is between integers before the cast. Example: 45 items give 45 / 20 =
            // 2, so page 2 is requested.
            int pageIndexToLoad = (int)Math.Ceiling((decimal)(PaginatedItemsCollection.Count / 20));
            await FetchDataAsync(pageIndexToLoad);
        }
    }

    /// <summary>
    /// Loading is enabled only while online and while the facade reports another page.
    /// </summary>
    private bool CanLoadNextPage() => IsInternetConnected && HasNextPage;

    private void OnCollectionChanged(object sender, PaginatedCollectionChangedEventArgs<TEntity> args)
    {
        // Only Add, Remove and Reset are handled. Move and Replace changes are ignored.
        if (args.NotifyCollectionChangedEventArgs.Action is NotifyCollectionChangedAction.Add)
        {
            OnCollectionChangedAdd(args);
        }
        else
        {
            if (args.NotifyCollectionChangedEventArgs.Action is NotifyCollectionChangedAction.Remove)
            {
                OnCollectionChangedRemove(args);
                return;
            }

            if (args.NotifyCollectionChangedEventArgs.Action is NotifyCollectionChangedAction.Reset) OnCollectionChangedReset(args);
        }
    }
}
