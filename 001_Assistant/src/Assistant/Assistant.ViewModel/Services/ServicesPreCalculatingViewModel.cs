/*
 * A view model for a pre-calculation screen. It builds one list of sections: a customer/agent
 * selector, a document selector, and category sections taken from service metadata that is fetched
 * once and kept to the PreCalc scope. Changes to the customer, the documents, a section property
 * or WDC data each go through GetPrecalculatedDataWithDebounce, which produces a cost estimate in
 * PreCalculatedGoods. That estimate drives the total, the first two item lines and whether
 * Continue is enabled. Continue hands the estimate, the metadata and both selectors to the
 * document-creating screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Services.Delivery;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Exceptions;
using Assistant.EventArgs.Services;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.Managers.Customers;
using Assistant.Messages.Services;
using Assistant.NavigationArgs;
using Assistant.Resources;
using Assistant.ViewModel.TransportDocuments.Abstract;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.ViewModel.Abstract;
using RENRILIO.Localization.ViewModels;
using RENRILIO.MVVM.Navigation.Managers;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Enums.Services;
using Assistant.ViewModel.Documents.ContextActions;
using Strings = Assistant.Resources.Strings;

namespace Assistant.ViewModel.TransportDocuments.Creating
{
    public class TransportDocumentsPreCalculatingViewModel :
        BaseServiceDocumentsViewModel<DocumentItemEntity<ActionType>, string>,
        IViewModel<TransportDocumentsPreCalcNavigationArgs>
    {
        private readonly ICustomersManager _customerManager;
        private readonly ITransportServicesManager _transportServicesManager;
        /// <summary>
        /// Holds the PreCalc-scoped sections, filled only when metadata is loaded. GetParameters
        /// and GetPreCalculatedDataAsync both read it to build and check the request.
        /// </summary>
        private IImmutableList<CategorySectionEntity> _sections;
        
        /// <summary>
        /// Set by Prepare; InitializeAsync reads the phone and documents from it. When it is null,
        /// both start empty.
        /// </summary>
        private TransportDocumentsPreCalcNavigationArgs _parameters;

        public TransportDocumentsPreCalculatingViewModel(ICustomersManager customersManager,
            IDialog dialog,
            ITransportServicesManager transportServicesManager) : base(dialog)
        {
            _customerManager = customersManager;
            _transportServicesManager = transportServicesManager;
            // The subscription is added to Disposables, so it ends when the view model's
            // disposables are released.
            Messenger
                .Subscribe<ServiceDocumentsDocumentsUpdatedMessage>(
                    message => UpdateDocumentsActions())
                .DisposeWith(Disposables);

            // CanContinue is re-evaluated after every estimate attempt, because
            // GetPreCalculatedDataAsync raises CanExecuteChanged in its finally block.
            ContinueCommand = new SafeAsyncCommand(ContinueAsync, CanContinue);
            
            Items = new SafeObservableCollection<MvxLocalizableItemViewModel>();
        }

        public IImmutableList<DeliveryCostEntity> PreCalculatedGoods { get; private set; }
        public CustomerAgentSectionViewModel CustomerAgentSelector { get; set; }
        
        public DocumentsSelectionSectionViewModel DocumentsSelectionSectionViewModel { get; set; }

        public SafeObservableCollection<MvxLocalizableItemViewModel> Items { get; }

        public ISafeAsyncCommand ContinueCommand { get; }

        public string TotalPriceStringPresentation
        {
            get
            {
                // "-" is shown when there is no estimate or when any item has no cost.
                var totalPriceFormatted = "-";

                if (PreCalculatedGoods != null && PreCalculatedGoods.All(good => good.Cost.HasValue))
                {
                    totalPriceFormatted = PreCalculatedGoods.Sum(good => good.Cost.GetValueOrDefault()).ToPriceFormattedString();

                    // For example, costs of 120 and 80 sum to 200. If any selected document has an
                    // Empty fill status, "~" is put before the formatted 200, and the currency
                    // text follows.
                    totalPriceFormatted =
                        DocumentsSelectionSectionViewModel.SelectedDocuments?.Any(
                            document => document.FillStatus == WdcStatus.Empty) == true
                            ? "~" + totalPriceFormatted
                            : totalPriceFormatted;
                }

                return $"{totalPriceFormatted} {Strings.CurrencyUahText}";
            }
        }

        public string FirstDeliveryItemTitle => PreCalculatedGoods?.ElementAtOrDefault(0)?.GoodName ?? null;

        /// <summary>
        /// When there is no first item, the cost falls back to 0, so a formatted price is still
        /// shown.
        /// </summary>
        public string FirstDeliveryItemPrice =>
            $"{(PreCalculatedGoods?.ElementAtOrDefault(0)?.Cost).GetValueOrDefault().ToPriceFormattedString()} {Strings.CurrencyUahText}";

        public string SecondDeliveryItemTitle => PreCalculatedGoods?.ElementAtOrDefault(1)?.GoodName ?? null;

        public string SecondDeliveryItemPrice =>
            $"{(PreCalculatedGoods?.ElementAtOrDefault(1)?.Cost).GetValueOrDefault().ToPriceFormattedString()} {Strings.CurrencyUahText}";
        
        public void Prepare(TransportDocumentsPreCalcNavigationArgs parameter)
        {
            _parameters = parameter;
        }

        protected override async Task InitializeAsync()
        {
            var items = new List<MvxLocalizableItemViewModel>();

            // The selectors are created only on the first initialization, so the user's choices
            // survive later calls to InitializeAsync.
            if (CustomerAgentSelector == null)
            {
                CustomerAgentSelector = new CustomerAgentSectionViewModel(NavigationManager, _customerManager, Dialog,
                    LocalizationFacade, Messenger);
                
                CustomerAgentSelector.EnteredPhoneNumber = _parameters?.Phone ?? string.Empty;
            }
            
            items.Add(CustomerAgentSelector);

            if (DocumentsSelectionSectionViewModel == null)
            {
                // Passes the supplied documents as a new list, or an empty list when none were
                // given.
                DocumentsSelectionSectionViewModel = new DocumentsSelectionSectionViewModel(
                    NavigationManager, LocalizationFacade, Messenger, _parameters?.Phone,
                    _parameters?.Documents?.ToList() ?? new List<TransportDocumentsSelectableItemViewModel>()
                );
            }

            items.Add(DocumentsSelectionSectionViewModel);

            // Metadata is requested only while it is absent or empty. _sections is derived in the
            // same step, so the two stay in sync.
            if (MetaData == null || MetaData.Count == 0)
            {
                MetaData = await _transportServicesManager.GetMetadataAsync();

                _sections = MetaData
                    .SelectMany(category => category.Sections)
                    .Where(section => section.Scopes.Contains(ServicesScope.PreCalc))
                    .ToImmutableList();
            }

            // Category view models are rebuilt on each initialization from the same section
            // entities, so property values entered earlier carry over.
            var sections = _sections
                .Select(CreateCategory).ToImmutableList();
            
            if (sections.IsNotEmpty())
                items.AddRange(sections);

            // All sections are placed into Items in a single replacement.
            await Items.ReplaceWithAsync(items);
        }

        protected override void UpdateCustomerAction()
        {
            // The customer's phone and agent are pushed to the document selector before the
            // estimate is requested again.
            DocumentsSelectionSectionViewModel.Phone = CustomerAgentSelector.SelectedPhone;
            DocumentsSelectionSectionViewModel.AgentId = CustomerAgentSelector.SelectedAgentId;
            
            GetPrecalculatedDataWithDebounce();
        }

        private void UpdateDocumentsActions()
        {
            GetPrecalculatedDataWithDebounce();
        }

        protected override void OnSectionPropertyUpdated()
        {
            GetPrecalculatedDataWithDebounce();
        }

        protected override void OnWdcUpdated(ServiceDocumentsWdcUpdatedMessage obj)
        {
            OnSectionPropertyUpdated();
        }

        /// <summary>
        /// Continue is disabled when no documents are selected. It is enabled when every selected
        /// document is Empty, since those need no estimate. Otherwise a non-empty estimate is
        /// required.
        /// </summary>
        private bool CanContinue()
        {
            if (DocumentsSelectionSectionViewModel.SelectedDocuments == null ||
                DocumentsSelectionSectionViewModel.SelectedDocuments.IsEmpty())
                return false;
            
            if (DocumentsSelectionSectionViewModel.SelectedDocuments.All(document =>
                    document.FillStatus == WdcStatus.Empty))
                return true;
            
            return PreCalculatedGoods?.IsNotEmpty() == true;
        }

        private async Task ContinueAsync(CancellationToken cancellationToken)
        {
            var args = new ServicesCreateEventArgs(PreCalculatedGoods, MetaData, DocumentsSelectionSectionViewModel, CustomerAgentSelector);
            
            // This screen is closed before the creating screen opens.
            await NavigationManager.CloseAsync(this);
            await NavigationManager.NavigateAsync<TransportDocumentCreateViewModel, ServicesCreateEventArgs>(args);
        }
        
        /// <summary>
        /// Collects the properties of sections that are not expandable or are expanded, keeps those
        /// in the PreCalc scope with a non-blank value, and keys each one by the property name.
        /// </summary>
        protected override List<KeyValuePair<string, object>> GetParameters()
        {
            return _sections
                .Where(section => !section.Expandable || section.IsExpanded)
                .SelectMany(section => section.Properties)
                .Where(property => property.Scopes.Contains(ServicesScope.PreCalc))
                .Where(property => property.Value != null && !string.IsNullOrWhiteSpace(property.Value.ToString()))
                .Select(property => new KeyValuePair<string, object>(property.Name, property.Value))
                .ToList();
        }

        /// <summary>
        /// Each selected document becomes its own "DocIds" pair, so two documents give two pairs
        /// with the same key. No selection gives an empty list.
        /// </summary>
        private IImmutableList<KeyValuePair<string, object>> GetDocumentIds()
        {
            return DocumentsSelectionSectionViewModel.SelectedDocuments?
                       .Select(document => new KeyValuePair<string, object>("DocIds", document.Id.ToString()))
                       .ToImmutableList() ??
                   ImmutableList<KeyValuePair<string, object>>.Empty;
        }
        
        /// <summary>
        /// Across all metadata, not only the PreCalc scope, properties that share a name get the
        /// value of the first filled one. For example, a blank "X" and an "X" holding 5 both end up
        /// holding 5. When none is filled, nothing changes.
        /// </summary>
        private void MergeDuplicateProperties()
        {
            foreach (var duplicatedProperties in MetaData
                         .SelectMany(data => data.Sections)
                         .SelectMany(section => section.Properties)
                         .GroupBy(property => property.Name)
                         .ToArray()
                         .Where(x => x.Count() > 1)
                         .ToArray())
            {
                var filledProperty = duplicatedProperties.FirstOrDefault(property =>
                    property.Value != null && !string.IsNullOrWhiteSpace(property.Value.ToString()));

                if (filledProperty != null)
                    duplicatedProperties.ForEach(property => property.Value = filledProperty.Value);
            }
        }

        protected override async Task GetPreCalculatedDataAsync()
        {
            try
            {
                // With no documents selected, the estimate is cleared and no request is made.
                if (DocumentsSelectionSectionViewModel.SelectedDocuments == null || DocumentsSelectionSectionViewModel.SelectedDocuments.IsEmpty())
                {
                    PreCalculatedGoods = null;
                    return;
                }
                
                    
                // A required, visible PreCalc property that is blank also clears the estimate and
                // skips the request.
                if (_sections
                    .Where(section => !section.Expandable || section.IsExpanded)
                    .SelectMany(section => section.Properties)
                    .Where(property => property.Scopes.Contains(ServicesScope.PreCalc))
                    .Where(property => property.Required.GetValueOrDefault())
                    .Where(property => property.Value == null || string.IsNullOrWhiteSpace(property.Value.ToString()))
                    .ToArray()
                    .Length > 0)
                {
                    PreCalculatedGoods = null;
                    return;
                }

                var parameters = GetParameters();
                // The delivery kind is derived from the sections and sent as its integer value.
                parameters.Add(new KeyValuePair<string, object>("DeliveryKind", (int)_sections.GetDeliveryKind()));

                var documentIds = GetDocumentIds();
                // Document ids are appended after the section parameters and the delivery kind.
                parameters.AddRange(documentIds);
                
                // The parameter list already holds the values, so reassigning property values here
                // does not change this request. It only aligns same-named properties for later
                // use.
                MergeDuplicateProperties();

                PreCalculatedGoods = await _transportServicesManager.GetPreCostAsync(parameters);
            }
            catch (UnprocessableEntityException ex)
            {
                // Each failure clears the estimate, so the prices from an earlier request are not
                // shown next to an error.
                PreCalculatedGoods = null;
                await Dialog.ShowAsync(Strings.ErrorTitle, ex.Message, "Ок");
            }
            catch (DocumentFailedToUpdateException ex)
            {
                PreCalculatedGoods = null;
                await Dialog.ShowAsync(Strings.ErrorTitle, ex.Message, "Ок");
            }
            catch (UserAccessDeniedException ex)
            {
                PreCalculatedGoods = null;
                // An access-denied error is handled by navigation instead of a dialog.
                await ex.HandleAndNavigateAsync(NavigationManager);
            }
            catch (Exception ex)
            {
                PreCalculatedGoods = null;
                await Dialog.ShowAsync(Strings.ErrorTitle, ex.Message, "Ок");
            }
            finally
            {
                // The finally block also runs after the early returns, so the price texts and the
                // Continue state refresh on every path.
                RevalidatePrices();
                ContinueCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The total and item properties are computed from PreCalculatedGoods, so they are raised
        /// explicitly whenever it changes.
        /// </summary>
        private void RevalidatePrices()
        {
            RaisePropertyChanged(nameof(TotalPriceStringPresentation));
            RaisePropertyChanged(nameof(FirstDeliveryItemTitle));
            RaisePropertyChanged(nameof(FirstDeliveryItemPrice));
            RaisePropertyChanged(nameof(SecondDeliveryItemTitle));
            RaisePropertyChanged(nameof(SecondDeliveryItemPrice));
        }

        /// <summary>
        /// Each section gets its own item view model with an empty condition list and the PreCalc
        /// scope.
        /// </summary>
        private CategorySectionItemViewModel CreateCategory(CategorySectionEntity section)
        {
            return new CategorySectionItemViewModel(
                section,
                LocalizationFacade,
                NavigationManager,
                Messenger,
                new List<CategoryConditionEntity>(),
                ServicesScope.PreCalc,
                true
            );
        }
    }
}
