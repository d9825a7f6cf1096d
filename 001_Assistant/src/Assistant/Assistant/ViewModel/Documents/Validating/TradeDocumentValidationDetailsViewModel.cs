/*
 * Page that lists why a trade document failed validation and lets the user confirm. Prepare stores
 * the products, the results keyed by product Id, the title and the description. InitializeAsync
 * must come after Prepare: it builds one item per product that has results, in the order of the
 * product list, preceded by a single info item that carries the description. The apply command
 * closes the page with true as its result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.EventArgs;
using RENRILIO.Commands;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Documents.Validating
{
    public class TradeDocumentValidationDetailsViewModel : PageViewModel<ValidationDetailsEventArgs, bool>
    {
        private IList<MutableProductEntity> _mutableProductEntities;
        /// <summary>
        /// Keyed by product Id; each value holds every validation result for that product.
        /// </summary>
        private IDictionary<long, IList<ProductValidationResultEntity>> _validationResult;
        private string _title;
        private string _description;

        public TradeDocumentValidationDetailsViewModel()
        {
            ItemsCollection = new SafeObservableCollection<MvxItemViewModel>();
            ApplyCommand = new SafeAsyncCommand(ApplyChanges);
        }

        public SafeObservableCollection<MvxItemViewModel> ItemsCollection { get; }

        public ISafeAsyncCommand ApplyCommand { get; set; }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public override void Prepare(ValidationDetailsEventArgs parameter)
        {
            _mutableProductEntities = parameter.MutableProductEntities;
            _validationResult = parameter.ValidationResult;
            Title = parameter.Title;
            _description = parameter.Description;
            // SetProperty only notifies when the value changes, so this extra raise makes Title
            // notify even when it is unchanged.
            RaisePropertyChanged(nameof(Title));
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            var itemsCollection = new List<MvxItemViewModel>();
            var validationResultCollection = new List<TradeDocumentValidationDetailsItemViewModel>();

            // Both fields come from Prepare, and this loop throws if they are still null. Products
            // with no key in the dictionary are skipped: three products with results for two of
            // them give two product items plus the info item.
            foreach (var mutableProductEntity in _mutableProductEntities)
            {
                if (!_validationResult.Keys.Contains(mutableProductEntity.Id))
                    continue;

                var tradeDocumentValidationDetailsItemViewModel = new TradeDocumentValidationDetailsItemViewModel(
                    LocalizationFacade,
                    mutableProductEntity,
                    _validationResult[mutableProductEntity.Id]);

                validationResultCollection.Add(tradeDocumentValidationDetailsItemViewModel);
            }

            itemsCollection.AddRange(validationResultCollection);
            // The info item is inserted at index 0 after the products are added, so it always
            // comes first.
            itemsCollection.Insert(0, new ValidationDetailsInfoItemViewModel(_description));
            await ItemsCollection.ReplaceWithAsync(itemsCollection);
        }

        /// <summary>
        /// The bool result of the page is true when it is closed through this command.
        /// </summary>
        private Task ApplyChanges()
            => NavigationManager.CloseAsync(this, true);
    }
}
