/*
 * Page view model where the user types a product or service code, which is returned as the page
 * result when it closes. Two tabs, product at 0 and service at 1, choose the description text and
 * the placeholder hint. Typing updates whether the search command can run. Searching closes the
 * page, and CloseAsync returns the typed code only when it has at least eight characters,
 * otherwise an empty string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assistant.Data.Enums;
using Assistant.Extensions;
using Assistant.Resources;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Product.Search
{
    /// <summary>
    ///     VM для ввода штрих-кода и поиска
    /// </summary>
    public class EnterCodeManuallyViewModel : PageViewModelWithResult<string>
    {
        public const int ProductSelectedTabIndex = 0;
        public const int ServiceSelectedTabIndex = 1;

        private const string ProductCodePlaceholder = "1234567891234567";
        private const string ServiceCodePlaceholder = "А1234567";

        private string _productCode = string.Empty;
        /// <summary>
        /// Starting at -1 makes the constructor's assignment of 0 count as a change. SetProperty
        /// then returns true and Description and Hint are filled in.
        /// </summary>
        private int _selectedTabIndex = -1;

        public EnterCodeManuallyViewModel()
        {
            SearchCommand = new SafeAsyncCommand(SearchAsync, CanSearch);
            TabTypes = new Dictionary<int, string>
            {
                {
                    ProductSelectedTabIndex,
                    BarcodeSearchMode.Product.GetDescription()
                },
                {
                    ServiceSelectedTabIndex,
                    BarcodeSearchMode.Service.GetDescription()
                }
            };
            // The setter is private and raises nothing, so the view is told about the filled
            // dictionary explicitly.
            RaisePropertyChanged(nameof(TabTypes));
            SelectedTabIndex = ProductSelectedTabIndex;
        }

        public Dictionary<int, string> TabTypes { get; private set; }

        public string Description { get; private set; }

        public string Hint { get; private set; }

        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                if (SetProperty(ref _selectedTabIndex, value))
                {
                    // Any index other than 0 or 1 leaves Description and Hint as they were, but
                    // both are still re-announced.
                    switch (_selectedTabIndex)
                    {
                        case ProductSelectedTabIndex:
                            Description = Strings.EnterProductBarcodeOrArticleTitle;
                            Hint = ProductCodePlaceholder;
                            break;

                        case ServiceSelectedTabIndex:
                            Description = Strings.EnterServiceBarcodeOrArticleTitle;
                            Hint = ServiceCodePlaceholder;
                            break;
                    }

                    RaisePropertyChanged(() => Hint);
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public ISafeAsyncCommand SearchCommand { get; }

        /// <summary>
        ///     Штрих-код товара или услуги
        /// </summary>
        public string ProductCode
        {
            get => _productCode;
            set
            {
                SetProperty(ref _productCode, value);
                // Called on every assignment, even an unchanged one, so the button's state follows
                // the current text.
                SearchCommand.RaiseCanExecuteChanged();
            }
        }

        protected override Task CloseAsync()
        {
            // The length rule is checked again on close. "1234567" (7 chars) closes with an empty
            // result, while "12345678" is returned as typed.
            string productCode = CanSearch() ? ProductCode : string.Empty;

            return NavigationManager.CloseAsync(this, productCode);
        }

        private async Task SearchAsync()
        {
            // The code is not returned here. The result is decided in CloseAsync.
            await CloseCommand.ExecuteAsync(false);
        }

        private bool CanSearch()
        {
            // The emptiness check comes first, so Length is only read for a non-empty code.
            return ProductCode.NotNullNorEmpty() && ProductCode.Length >= 8;
        }
    }
}
