/*
 * Decides whether a paged collection-change event can be applied to a list of scan-history view
 * models as it is, or must be rebuilt. GetActualArgs passes the event through unchanged when it
 * has no entities, the list is empty, or CanReplace accepts it. It returns null for pages of 20 or
 * more entities. Otherwise it builds a new event from the entities that match existing rows,
 * followed by itemsToAdd. CanReplace and GetActualArgs match rows to entities by the pair
 * (BarCode, ProductId).
 */
using System.Collections.Specialized;
using Assistant.Collections;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.EventArgs;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.Scan.Items;
using RENRILIO.ViewModel;

namespace Assistant.Extensions;

public static class ExtendedObservableCollectionExtensions
{
    public static PaginatedCollectionChangedEventArgs<TEntity> GetActualArgs<TItemViewModel, TEntity>
        (this SafeObservableCollection<TItemViewModel> itemsCollection, PaginatedCollectionChangedEventArgs<TEntity> args, SafeObservableCollection<TEntity> itemsToAdd)
        where TItemViewModel : MvxItemViewModel
        where TEntity : IProductEntity
    {
        if (args.Entities.Count == 0 || itemsCollection.Count == 0 || itemsCollection.CanReplace(args.Entities, itemsToAdd))
        {
            return args;
        }

        // At this point the replacement check has failed, and pages this large are dropped rather
        // than rebuilt.
        if (args.Entities.Count >= 20)
        {
            return null;
        }

        var scanHistoryEntities = itemsCollection.OfType<IScanHistoryItemViewModel>();
        var entities = args.Entities;

        // Join keeps the order of the view models in the list, not the order of the page. An
        // entity that matches two rows appears twice.
        var items = scanHistoryEntities.Join(entities, item => (item.Entity?.BarCode, item.Entity?.ProductId), entity => (entity.BarCode, ProductId: entity.ProductId), (item, entity) => entity)
            .ToList();

        items.AddRange(itemsToAdd);

        // The original NotifyCollectionChangedEventArgs is reused, so only the entity list differs
        // from the incoming event.
        return new PaginatedCollectionChangedEventArgs<TEntity>(new SafeObservableCollection<TEntity>(items), args.NotifyCollectionChangedEventArgs);
    }

    private static bool CanReplace<TItemViewModel, TEntity>(this SafeObservableCollection<TItemViewModel> itemsCollection,
        SafeObservableCollection<TEntity> entities,
        SafeObservableCollection<TEntity> itemsToAdd)
        where TItemViewModel : MvxItemViewModel
        where TEntity : IProductEntity
    {
        var collectionEntities = itemsCollection.OfType<IScanHistoryItemViewModel>();

        var matchedItems = collectionEntities
            .Join(entities, item => (item.Entity?.BarCode, item.Entity?.ProductId), entity => (entity.BarCode, ProductId: entity.ProductId), (item, entity) => item);

        var excludedViewModels = collectionEntities.Join(itemsToAdd,
            item => (item.Entity?.BarCode, item.Entity?.ProductId),
            entity => (entity.BarCode, ProductId: entity.ProductId),
            (item, entity) => entity);

        // Except returns distinct elements under TEntity's default equality. The result is the
        // page's entities minus those itemsToAdd entries that match no existing row.
        var excludedEntities = entities.Except(itemsToAdd.Except(excludedViewModels))
            .ToList();

        var removedOfItemsCount = itemsCollection.Count(item => itemsCollection.IndexOf(item) <= itemsCollection.IndexOf(matchedItems.OfType<TItemViewModel>().FirstOrDefault()) && item is not IRemovableItemViewModel);

        // Both conditions are needed. Not every page entity may already be on screen, and the
        // count of entities still to place must equal itemsToAdd minus the non-removable rows up
        // to the first matched row.
        return matchedItems.Count() != entities.Count
               && entities.Count - excludedEntities.Count == itemsToAdd.Count - removedOfItemsCount;
    }
}
