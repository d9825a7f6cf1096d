using Assistant.Collections;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Assortment.ScanHistories;
using MvvmCross.ViewModels;
using System.ComponentModel;

namespace Assistant.Repositories;

/// <summary>
/// Product entities wrapper. Container to store entities for a shorter period of time.
/// Time limit refers to actuality of stored data that can be consumed from server
/// </summary>
public interface IProductsRepository : IMvxNotifyPropertyChanged
{
    /// <summary>
    /// Public list of MutableProducts (bind it into DataContext).
    /// </summary>
    SafeObservableCollection<MutableProductEntity> MutableProductsInCart { get; }

    /// <summary>
    /// Public list of ProductHistory (bind it into DataContext).
    /// </summary>
    PaginatedExtendedObservableCollection<HistoryProductEntity> ProductsInHistory { get; }
}
