/*
 * Declares read-only display data for a scan history product: the entity, title, image path,
 * price, vendor code, stock and weight rest texts, stock and weight flags, cart and removal
 * permissions, and badge view models.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Assortment.ScanHistories;

namespace Assistant.ViewModel.Scan.Items;

public interface IScanHistoryItemViewModel
{
    HistoryProductEntity Entity { get; }

    string Title { get; }

    string ImagePath { get; }

    decimal? Price { get; }

    string CurrencyPerQuantityType { get; }

    string VendorCode { get; }

    string RestQuantityStringPresentation { get; }

    bool IsInStock { get; }

    bool IsNotWeight { get; }
    
    bool IsRestsIgnored { get; }

    string WeightRestQuantityStringPresentation { get; }

    string OutOfStockStringPresentation { get; }

    bool CanAddHistoryItemToCart { get; }

    bool CanRemoveAt { get; }

    SafeObservableCollection<BadgeItemViewModel> ProductBadges { get; }
}
