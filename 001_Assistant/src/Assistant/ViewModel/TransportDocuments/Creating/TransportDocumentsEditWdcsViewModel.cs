/*
 * Lets the user review and edit WDC properties of service entities grouped by article, then hands
 * the edited entities back to the page that opened it. Prepare stores the incoming entities, and
 * InitializeAsync groups them into one item view model per Articul. Each item gets
 * UpdateTotalValuesAction as a callback, so edits refresh the totals and whether saving is
 * allowed. Saving closes the page with every entity flattened back out; closing any other way
 * returns null.
 */
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Managers;
using Assistant.Collections;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.Commands;
using RENRILIO.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Extensions;

namespace Assistant.ViewModel.TransportDocuments.Creating
{
    public class TransportDocumentsEditWdcsViewModel : PageViewModel<IEnumerable<ServicesWdcEntity>, IEnumerable<ServicesWdcEntity>>
    {
        #region Properties

        public ISafeAsyncCommand SaveChangesCommand { get; }

        public SafeObservableCollection<WdcGoodItemViewModel> Goods { get; }

        /// <summary>
        /// Sums the gross weight of every property entity across all goods, then passes the result
        /// to TruncateToFractionWithoutRounding with 3.
        /// </summary>
        public decimal TotalWeight => Goods.Sum(good => good.Properties.Sum(property => (decimal)property.Entity.WeightGrossKg)).TruncateToFractionWithoutRounding(3);

        public decimal TotalVolume => Goods.Sum(good => good.Properties.Sum(property => property.Volume)).TruncateToFractionWithoutRounding(3);

        #endregion

        #region Members

        private readonly IProductsManager _productsManager;

        private IEnumerable<ServicesWdcEntity> _goodsEntities;

        #endregion

        #region Constructor

        public TransportDocumentsEditWdcsViewModel(IProductsManager productsManager)
        {
            _productsManager = productsManager;

            SaveChangesCommand = new SafeAsyncCommand(SaveChangesAsync, CanSaveChanges);

            Goods = new SafeObservableCollection<WdcGoodItemViewModel>();
        }

        #endregion

        #region RENRILIO.ViewModel.PageViewModel

        public override void Prepare(IEnumerable<ServicesWdcEntity> parameter)
        {
            _goodsEntities = parameter;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // A working copy: after an article's first occurrence, its whole group is removed, so
            // later entities with the same Articul fail the Contains check. For input A, B, A this
            // builds item A with two entities, then item B with one, in order of first appearance.
            var goods = new List<ServicesWdcEntity>(_goodsEntities);

            var goodsViewModels = new List<WdcGoodItemViewModel>();

            foreach(var selectedGood in _goodsEntities)
            {
                if (goods.Contains(selectedGood))
                {
                    var goodsOfArticule = new List<ServicesWdcEntity>(goods.Where(good => good.Articul == selectedGood.Articul));

                    goods.RemoveAll(good => good.Articul == selectedGood.Articul);

                    // One product lookup per distinct article; a missing or empty image list
                    // yields an empty path.
                    var productEntity = await _productsManager.GetProductAsync(selectedGood.Articul);

                    goodsViewModels.Add(new WdcGoodItemViewModel(goodsOfArticule, UpdateTotalValuesAction, productEntity.ImagePaths?.FirstOrDefault() ?? string.Empty, LocalizationFacade));
                }
            }

            await Goods.ReplaceWithAsync(goodsViewModels);
            // Runs once after loading so the totals and save state match the new goods before any
            // edit.
            UpdateTotalValuesAction();
        }

        protected override async Task CloseAsync()
        {
            // Closes with null instead of the entities, so edits are not passed back.
            await NavigationManager.CloseAsync<IEnumerable<ServicesWdcEntity>>(this, null);
        }

        #endregion

        #region Methods

        private async Task SaveChangesAsync()
        {
            // The projection is deferred LINQ, evaluated when the receiver enumerates it.
            var goods = Goods.SelectMany(good => good.Properties.Select(property => property.Entity));

            await NavigationManager.CloseAsync(this, goods);
        }

        private bool CanSaveChanges()
        {
            // With no goods, Any is false and saving is allowed.
            return !Goods.Any(good => good.Properties.Any(property => property.Entity.GetHasEmptyWdcProperties()));
        }

        private void UpdateTotalValuesAction()
        {
            RaisePropertyChanged(nameof(TotalWeight));
            RaisePropertyChanged(nameof(TotalVolume));

            // Re-checks CanSaveChanges whenever an item reports a change.
            SaveChangesCommand.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
