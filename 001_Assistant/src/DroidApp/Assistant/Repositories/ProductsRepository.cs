/*
 * Holds the cart's products and the paged scan history as two in-memory collections. Each is built
 * empty in the constructor and never reassigned, so each property returns the same instance for
 * the repository's lifetime.
 */
using Assistant.Collections;
using Assistant.Data.Entities;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Database;
using Assistant.Mappers;
using DynamicData;
using MvvmCross.ViewModels;

namespace Assistant.Repositories
{
    public class ProductsRepository : MvxNotifyPropertyChanged, IProductsRepository
    {
        public ProductsRepository()
        {
            MutableProductsInCart = new SafeObservableCollection<MutableProductEntity>();
            ProductsInHistory = new PaginatedExtendedObservableCollection<HistoryProductEntity>();
        }
        
        public SafeObservableCollection<MutableProductEntity> MutableProductsInCart { get; }

        public PaginatedExtendedObservableCollection<HistoryProductEntity> ProductsInHistory { get; }
    }
}
