/*
 * Base for product detail pages that take a scan-history product. It holds one button command
 * whose caption follows IsOptionAddToCartAvailable: the cart caption when adding is allowed, the
 * exit caption otherwise.
 */
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.ViewModel.Abstract;
using Assistant.Resources;
using RENRILIO.Commands;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Product.Details
{
    /// <summary>
    /// Абстрактная модель представления страницы детальной информации по товару
    /// </summary>
    public abstract class ProductChildViewModel<TParameter> : ChildViewModel<TParameter>
        where TParameter : HistoryProductEntity
    {
        private bool _isOptionAddToCartAvailable;

        public ISafeAsyncCommand AddToCartOrCloseCommand { get; set; }

        public bool IsOptionAddToCartAvailable
        {
            get => _isOptionAddToCartAvailable;
            set
            {
                SetProperty(ref _isOptionAddToCartAvailable, value);
                // The caption has a private setter with no change notification of its own, so the
                // RaisePropertyChanged call below is what makes bound views refresh it.
                AddToCartOrCloseCommandTitle = _isOptionAddToCartAvailable ? Strings.ToCartTitle : Strings.ExitText;
                RaisePropertyChanged(nameof(AddToCartOrCloseCommandTitle));
            }
        }

        public string AddToCartOrCloseCommandTitle { get; private set; }
    }
}
