/*
 * Wraps a market store as a searchable, selectable list item labelled with the entity's ToString
 * text, and exposes its Id and the entity.
 */
using Assistant.Data.Entities.Documents.Sales;
using Assistant.ViewModel.Abstract;

namespace Assistant.ViewModel.Cart.Checkout
{
    public class MarketStoreItemViewModel(MarketStoreEntity entity, bool isSelected): SearchableItemViewModel(entity.ToString(), isSelected), ISelectableItemViewModel
    {
        public long Id { get; } = entity.Id;

        public MarketStoreEntity Entity { get; } = entity;
    }
}
