/*
 * Drives a screen that builds a transport document from metadata categories, selected source
 * documents and precalculated goods costs. Prepare takes these from navigation arguments, and
 * InitializeAsync turns the metadata into the Items list, so Prepare must run first. Section
 * edits, document-selection messages and WDC updates all lead back to the same steps: re-check
 * Continue, request a debounced pre-cost, refresh section states and swap category rows between
 * plain and filled forms. ContinueAsync gathers the parameters, asks for confirmation in the
 * invoice and empty-WDC cases, creates the document and moves to the list screen. The shared
 * _goods field holds the latest pre-cost result, and null there blocks Continue and blanks the
 * total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Entities.Documents.Services.Delivery;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Enums.Services;
using Assistant.EventArgs.Services;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.Managers.Customers;
using Assistant.Messages.Services;
using Assistant.Mappers;
using Assistant.Resources;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using Assistant.ViewModel.TransportDocuments.Creating.Items.FilledSections;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.ViewModel.Abstract;
using RENRILIO.Localization.ViewModels;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using System.Collections.Immutable;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.TransportDocuments.Abstract;
using Assistant.ViewModel.TransportDocuments.Preview;
using Assistant.Exceptions;

namespace Assistant.ViewModel.TransportDocuments.Creating
{
    /// <summary>
    /// Items holds a mix of rows: the shared documents-selection section, category rows that
    /// ReplaceSection swaps between plain and filled subclasses, and the carousel and WDC view
    /// models placed by InitializeAsync.
    /// </summary>
    public class TransportDocumentCreateViewModel : BaseServiceDocumentsViewModel<DocumentItemEntity<ActionType>, string>, IViewModel<ServicesCreateEventArgs>
    {
        private readonly ITransportServicesManager _transportServicesManager;
        private readonly ISafeCommand<TransportDocumentCategoryItemViewModel> _onSectionChangedCommand;
        private readonly ICustomersManager _customerManager;
        /// <summary>
        /// Latest pre-cost result, set by Prepare or GetPreCalculatedDataAsync and reset to null
        /// whenever a pre-cost cannot be computed; CanContinue, IsAllGoodsNull and UpdateTotalCost
        /// all read it.
        /// </summary>
        private IImmutableList<DeliveryCostEntity>? _goods;
        /// <summary>
        /// Backing field for IsValidating, which is true only while CanContinue runs.
        /// </summary>
        private bool _isValidating;


        public TransportDocumentCreateViewModel(ITransportServicesManager transportServicesManager,
            ICustomersManager customerManager, IDialog dialog) : base(dialog)
        {
            _transportServicesManager = transportServicesManager;
            _customerManager = customerManager;
            Items = new SafeObservableCollection<MvxLocalizableItemViewModel>();
            // A documents-updated message from the messenger rebuilds the document carousel,
            // pricing and section states through UpdateDocumentsActions; the subscription is added
            // to Disposables.
            Messenger.Subscribe<ServiceDocumentsDocumentsUpdatedMessage>(message => UpdateDocumentsActions()).DisposeWith(Disposables);

            // CanContinue is re-evaluated each time RaiseCanExecuteChanged is called, which
            // happens after section, customer, document and pricing changes.
            ContinueCommand= new SafeAsyncCommand(ContinueAsync, CanContinue);
            // One command instance is handed to every category row, plain or filled, so any row
            // change reaches OnSectionsChanged.
            _onSectionChangedCommand = new SafeCommand<TransportDocumentCategoryItemViewModel>(OnSectionsChanged);
        }

        #region Properties

        public ISafeAsyncCommand ContinueCommand { get; }
        
        public SafeObservableCollection<MvxLocalizableItemViewModel> Items { get; }

        /// <summary>
        /// Depends on WDC state; callers raise a change for it after WDC loading and on section
        /// property updates.
        /// </summary>
        public string ContinueTitleStringPresentation => WdcSectionViewModel.HasEmptyWdcs
            ? Strings.TransportDocumentsSaveWithoutWdcTitle
            : Strings.ContextActionRollDocumentTitle;

        public bool IsValidating
        {
            get => _isValidating;
            set => SetProperty(ref _isValidating, value);
        }

        #endregion

        #region Items

        public DocumentsSelectionSectionViewModel DocumentsSelectionSectionViewModel { get; set; }
        
        public CustomerAgentSectionViewModel CustomerAgentSelector { get; set; }
        
        public DeliveryDocumentsCarouselItemViewModel DocumentsCarouselViewModel { get; private set; }
        
        public WdcSectionItemViewModel WdcSectionViewModel { get; private set; }
        
        public ServiceDocumentsCarouselItemViewModel ServicesCarouselViewModel { get; private set; }
        
        #endregion

        /// <summary>
        /// Section view models passed in the arguments are reused, so earlier selections carry
        /// over; otherwise new ones are created. The document carousel starts from the currently
        /// selected documents (or an empty list) and the services carousel starts empty.
        /// </summary>
        public void Prepare(ServicesCreateEventArgs parameter)
        {
            MetaData = parameter.Metadata;
            _goods = parameter.Goods;
            DocumentsSelectionSectionViewModel = parameter.DocumentsSelectionSectionViewModel ?? new DocumentsSelectionSectionViewModel(NavigationManager, LocalizationFacade, Messenger);
            CustomerAgentSelector = parameter.CustomerAgentSelector ?? new CustomerAgentSectionViewModel(NavigationManager, _customerManager, Dialog, LocalizationFacade, Messenger);
            DocumentsCarouselViewModel = new DeliveryDocumentsCarouselItemViewModel(
                DocumentsSelectionSectionViewModel.SelectedDocuments?.ToDeliveryDocuments().ToList() ?? Enumerable.Empty<DeliveryDocumentEntity>().ToList(),
                LocalizationFacade);
            WdcSectionViewModel = new WdcSectionItemViewModel(_transportServicesManager, Messenger, NavigationManager, LocalizationFacade);
            ServicesCarouselViewModel = new ServiceDocumentsCarouselItemViewModel(Enumerable.Empty<CostOfServiceItemEntity>(), LocalizationFacade, false);
        }
        
        #region LifeCycle

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            if (MetaData == null)
            {
                MetaData = await _transportServicesManager.GetMetadataAsync();
            }
            // ProduceItem returns the shared selection view model for the Document category, so it
            // can be found in the list. If it sits at index 1 in [ClientInfo, Document, Delivery,
            // Payment], the carousel goes to 2, the WDC section to 3 and the services carousel to
            // the end, giving [ClientInfo, Document, Carousel, Wdc, Delivery, Payment, Services].
            var itemsToAdd = MetaData.Select(ProduceItem).ToList();
            var indexToAdd = itemsToAdd.GetPosition(DocumentsSelectionSectionViewModel) + 1;
            itemsToAdd.Insert(indexToAdd, DocumentsCarouselViewModel);
            var secondIndexToAdd = indexToAdd + 1;
            itemsToAdd.Insert(secondIndexToAdd, WdcSectionViewModel);

            itemsToAdd.Add(ServicesCarouselViewModel);

            await Items.ReplaceWithAsync(itemsToAdd);
            
            // Customer data is written into the metadata before section states are computed, and
            // WDC loading for the selected documents is started.
            UpdateCustomerAction();
            UpdateWdcsState();

            if (MetaData != null)
            {
                // States are set, rows are replaced, and states are set again because
                // ReplaceSection creates new row objects that would otherwise lack the current
                // state.
                UpdateSectionsState();
                ReplaceSections();
                UpdateSectionsState();
            }
        }

        #endregion
        
        #region Logic
        
        protected override async Task CloseAsync()
        {
            // The screen closes only when the dialog returns false; ContinueAsync treats a true
            // result the same way, as a reason to stay.
            var result = await Dialog.ShowYesNoAsync(
                Strings.TransportDocumentsSelectCancelTitle,
                Strings.TransportDocumentsSelectCancelBody,
                Strings.AppNoPascalCase, Strings.AppYesPascalCase);
            
            if (!result)
            {
                await NavigationManager.CloseAsync(this);
            }
        }

        private MvxLocalizableItemViewModel ProduceItem(CategoryEntity categoryEntity)
        {
            // The Document category has no row of its own and is shown by the shared selection
            // view model.
            if (categoryEntity.Id == ServicesCreateCategoryType.Document)
            {
                return DocumentsSelectionSectionViewModel;
            }
            
            return new TransportDocumentCategoryItemViewModel(LocalizationFacade, NavigationManager,categoryEntity, _onSectionChangedCommand, CustomerAgentSelector);
        }

        /// <summary>
        /// Continue is enabled only when at least one document is selected, _goods is non-null, and
        /// no required, visible Calc-scoped property in a shown Calc-scoped section is null or
        /// blank. A section counts as shown when it is visible and not expandable, or when it is
        /// expanded. One blank required field is enough to disable Continue.
        /// </summary>
        private bool CanContinue()
        {
            IsValidating = true;
            try
            {
                if (DocumentsSelectionSectionViewModel.SelectedDocuments == null
                    || DocumentsSelectionSectionViewModel.SelectedDocuments.IsEmpty()
                    || _goods == null)
                {
                    return false;
                }

                return MetaData?
                    .SelectMany(category => category.Sections)
                    .Where(section => section.Scopes.Contains(ServicesScope.Calc))
                    .Where(section => section is { IsVisible: true, Expandable: false } || section.IsExpanded)
                    .SelectMany(section => section.Properties.Where(property => property.Scopes.Contains(ServicesScope.Calc)))
                    .Where(property => property is { IsVisible: true, Required: true })
                    .Where(property => property.Value == null || string.IsNullOrWhiteSpace(property.Value?.ToString()))
                    .ToArray().Length == 0;
            }
            finally
            {
                // Runs on every exit, including the early false return.
                IsValidating = false;
            }
        }
        
        private async Task ContinueAsync()
        {
            try
            {
                // DeliveryKind is derived from all sections of all categories and sent as an int,
                // and the name and time parameters are then appended.
                var parameters = GetParameters();
                parameters.Add(new KeyValuePair<string, object>("DeliveryKind",
                    (int)MetaData.SelectMany(c => c.Sections).ToImmutableList().GetDeliveryKind()));
                AddNameParametersToParametersWithId(parameters);
                AddTimeParameters(parameters);
                var hasInvoiceDoc = DocumentsSelectionSectionViewModel.SelectedDocuments?.Any(doc => doc.DocType == Data.Enums.Catalog.DocumentType.Invoice) == true;
                var shouldRoll = true;
                bool needsConfirmation = false;
                string confirmationTitle = string.Empty;
                // An invoice among the selected documents takes precedence over empty WDCs. Both
                // cases clear shouldRoll, because inside the WDC branch HasEmptyWdcs is true, so
                // only a plain case with neither condition keeps rolling on.
                if (hasInvoiceDoc)
                {
                    confirmationTitle = Strings.TransportDocumentsSaveWithInvoiceDocInfoTitle;
                    shouldRoll = false;
                    needsConfirmation = true;
                }
                else if (WdcSectionViewModel.HasEmptyWdcs)
                {
                    confirmationTitle = Strings.TransportDocumentsSaveWithoutWdcInfoTitle;
                    shouldRoll = !WdcSectionViewModel.HasEmptyWdcs;
                    needsConfirmation = true;
                }

                if (needsConfirmation)
                {
                    var shouldContinueWithoutWayBill = await Dialog.ShowYesNoAsync(
                        Strings.DocumentsValidationPayAttention,
                        confirmationTitle, Strings.AppNoPascalCase, Strings.AppYesPascalCase);

                    // A true answer cancels, matching the dialog convention used in CloseAsync.
                    if (shouldContinueWithoutWayBill)
                    {
                        return;
                    }
                }
                
                // Missing WDC goods, documents or goods are sent as empty arrays rather than null.
                var wdc = WdcSectionViewModel.AllGoods?.ToArray() ?? Array.Empty<ServicesWdcEntity>();
                var doc = DocumentsSelectionSectionViewModel.SelectedDocuments?.Select(x => x.ToDeliveryDocument());
                await _transportServicesManager.CreateAsync(doc?.ToArray() ?? Array.Empty<DeliveryDocumentEntity>(), _goods?.ToArray() ?? Array.Empty<DeliveryCostEntity>(), wdc, shouldRoll, parameters);

                // The create screen is closed before the list screen is opened; on any caught
                // error both steps are skipped and the screen stays open.
                await NavigationManager.CloseAsync(this);
                await NavigationManager.NavigateAsync<TransportDocumentsViewModel>();
            }
            catch (ValidationFailedException validationFailedException)
            {
                // Validation failures are resolved against the current metadata so they can be
                // tied to its properties.
                await validationFailedException.HandleValidationExceptionAsync(Dialog, MetaData!);
            }
            catch (UnprocessableEntityException? unprocessableEntityException)
            {
                await Dialog.ShowAsync(Strings.ErrorTitle, unprocessableEntityException.Message, "Ок");
            }
            catch (DocumentFailedToUpdateException? documentFailedToUpdateException)
            {
                await Dialog.ShowAsync(Strings.ErrorTitle, documentFailedToUpdateException.Message, "Ок");
            }
            catch (DocumentFailedToCreateException? documentFailedToCreateException)
            {
                await Dialog.ShowAsync(Strings.ErrorTitle, documentFailedToCreateException.Message, "Ок");
            }
            catch (UserAccessDeniedException? accessDeniedException)
            {
                await accessDeniedException.HandleAndNavigateAsync(NavigationManager);
            }
            catch (Exception? ex)
            {
                await Dialog.ShowAsync(Strings.ErrorTitle, ex.Message, "Ок");
            }

            // Runs after both success and handled failures.
            await Task.Delay(100);
        }
        
        /// <summary>
        /// Called by any category row through the shared command, with the same re-check, debounced
        /// pre-cost and state/replace/state sequence as InitializeAsync.
        /// </summary>
        private void OnSectionsChanged(TransportDocumentCategoryItemViewModel section)
        {
            ContinueCommand.RaiseCanExecuteChanged();
            GetPrecalculatedDataWithDebounce();
            UpdateSectionsState();
            ReplaceSections();
            UpdateSectionsState();
        }
        
        private void ReplaceSections()
        {
            // The rows are copied to an array first because ReplaceSection rewrites Items during
            // the loop. Each replacement only changes its own index, so the later rows in the
            // snapshot are still found in Items.
            Items.OfType<TransportDocumentCategoryItemViewModel>().ToArray()
                .ForEach(ReplaceSection);
        }

        private void UpdateSectionsState()
        {
            // Only two categories get a state here; other category rows are left as they are.
            Items.OfType<TransportDocumentCategoryItemViewModel>().ForEach(notFilledItem =>
            {
                switch (notFilledItem.CategoryEntity.Id)
                {
                    case ServicesCreateCategoryType.DeliveryDetails:
                    {
                        // DeliveryDetails is Filled as soon as any document is selected, and
                        // Default otherwise.
                        var state = DocumentsSelectionSectionViewModel.SelectedDocuments?.IsNotEmpty()==true
                            ? ServicesSectionState.Filled
                            : ServicesSectionState.Default;
                        notFilledItem.UpdateSectionState(state);
                        break;
                    }
                    case ServicesCreateCategoryType.PaymentDetails:
                        // PaymentDetails follows the same document-based rule, but only when the
                        // metadata contains a DeliveryDetails category.
                        var deliverySection = MetaData?.FirstOrDefault(x => x.Id == ServicesCreateCategoryType.DeliveryDetails);
                        if (deliverySection != null)
                        {
                            var paymentState = DocumentsSelectionSectionViewModel.SelectedDocuments?.IsNotEmpty()==true
                                ? ServicesSectionState.Filled
                                : ServicesSectionState.Default;
                            notFilledItem.UpdateSectionState(paymentState);
                        }
                        break;
                }
            });
        }
        
        /// <summary>
        /// Edits can change WDC-related wording, the total and validity, so all three are
        /// refreshed.
        /// </summary>
        protected override void OnSectionPropertyUpdated()
        {
            RaisePropertyChanged(nameof(ContinueTitleStringPresentation));
            UpdateTotalCost();
            ContinueCommand.RaiseCanExecuteChanged();
        }

        protected override void OnWdcUpdated(ServiceDocumentsWdcUpdatedMessage obj)
        {
            OnSectionPropertyUpdated();
        }

        private void UpdateDocumentsActions()
        {
            // The carousel is rebuilt from the current selection, and an empty selection gives an
            // empty carousel.
            var documentsCarouselViewModel = DocumentsSelectionSectionViewModel.SelectedDocuments?
                .Select(document => new DeliveryDocumentItemViewModel(LocalizationFacade, document.ToDeliveryDocument()))
                .Cast<DeliveryDocumentItemViewModel>() ?? Enumerable.Empty<DeliveryDocumentItemViewModel>();
            DocumentsCarouselViewModel.Items.ReplaceWith(documentsCarouselViewModel);
            
            GetPrecalculatedDataWithDebounce();
            UpdateTotalCost();

            UpdateSectionsState();
            ReplaceSections();
            UpdateSectionsState();
            // WDCs are reloaded for the new set of document ids after the section rows are
            // refreshed.
            UpdateWdcsState();

            ContinueCommand.RaiseCanExecuteChanged();
        }

        protected override void UpdateCustomerAction()
        {
            // Phone and agent are copied from the customer selector into the documents section
            // before the customer data is written into the metadata.
            DocumentsSelectionSectionViewModel.Phone = CustomerAgentSelector.SelectedPhone;
            DocumentsSelectionSectionViewModel.AgentId = CustomerAgentSelector.SelectedAgentId;

            UpdateCustomerInfo();
            ContinueCommand.RaiseCanExecuteChanged();
        }
        
        /// <summary>
        /// Chooses between the plain row and the category-specific filled row, then swaps it into
        /// Items at the same index.
        /// </summary>
        private void ReplaceSection(TransportDocumentCategoryItemViewModel section)
        {
            TransportDocumentCategoryItemViewModel? newItem = null;
            var category = MetaData!.FirstOrDefault(x => x.Id == section.CategoryEntity.Id);

            if (category == null)
                return;

            // This uses the same shown-section and Calc-scope filters as CanContinue, but asks
            // whether every matching field is empty. A category with no such fields counts as all
            // empty (All on an empty set is true), so it always stays plain.
            var allVisibleRequiredFieldsAreEmpty = category.Sections
                .Where(s => s.Scopes.Contains(ServicesScope.Calc))
                .Where(s => s is { IsVisible: true, Expandable: false } || s.IsExpanded)
                .SelectMany(s => s.Properties.Where(property => property.Scopes.Contains(ServicesScope.Calc)))
                .Where(property => property is { IsVisible: true, Required: true })
                .All(property => property.Value == null || string.IsNullOrWhiteSpace(property.Value.ToString()));
            
            if (!section.IsEnabled || allVisibleRequiredFieldsAreEmpty)
            {
                newItem = new TransportDocumentCategoryItemViewModel(LocalizationFacade, NavigationManager, section.CategoryEntity, _onSectionChangedCommand, section.CustomerAgentSection);
                // Falling back to a plain row also empties the services carousel, so prices shown
                // there no longer apply.
                ServicesCarouselViewModel.Items.Clear();
            }
            else
            {
                switch (section.CategoryEntity.Id)
                {
                    case ServicesCreateCategoryType.ClientInfo:
                        newItem = new FilledCustomerCategoryItemViewModel(LocalizationFacade, NavigationManager, section, _onSectionChangedCommand);
                        break;
                    case ServicesCreateCategoryType.DeliveryDetails:
                        newItem = new FilledDeliveryCategoryItemViewModel(LocalizationFacade, NavigationManager, section, _onSectionChangedCommand);
                        break;
                    case ServicesCreateCategoryType.PaymentDetails:
                        newItem = new FilledPaymentCategoryItemViewModel(LocalizationFacade, NavigationManager, section, _onSectionChangedCommand);
                        break;
                }
            }
            
            // Categories other than these three do not change when enabled and filled.
            if (newItem == null) return;
            
            var sectionIndex = Items.IndexOf(section);
            // The row is replaced through a copied list and ReplaceWith instead of assigning into
            // Items directly.
            var newList = new List<MvxLocalizableItemViewModel>(Items)
            {
                [sectionIndex] = newItem
            };
            Items.ReplaceWith(newList);
        }

        protected override async Task GetPreCalculatedDataAsync()
        {
            // Pre-cost is skipped when no document is selected or when any required PreCalc
            // property in a shown section is blank. Unlike the Calc checks, this check ignores
            // IsVisible. The early return sets _goods to null without refreshing the total.
            if (DocumentsSelectionSectionViewModel.SelectedDocuments == null 
                || DocumentsSelectionSectionViewModel.SelectedDocuments.IsEmpty()
                || MetaData!.SelectMany(c => c.Sections)
                    .Where(section => section.Expandable == false || section.IsExpanded)
                    .SelectMany(section => section.Properties.Where(property => property.Scopes.Contains(ServicesScope.PreCalc)))
                    .Where(property => property.Required == true)
                    .Where(property => property.Value == null || string.IsNullOrWhiteSpace(property.Value.ToString()))
                    .ToArray().Length > 0)
            {
                _goods = null;
                return; 
            }
            var parameters = GetParameters();
            parameters.Add(new KeyValuePair<string, object>("DeliveryKind",
                (int)MetaData.SelectMany(c => c.Sections).ToImmutableList().GetDeliveryKind()));

            // Read from the first section of the PaymentDetails category. A missing category gives
            // 0, and 0 means the parameter is not sent.
            var paymentTypeProperty = MetaData?
                .FirstOrDefault(category => category.Id == ServicesCreateCategoryType.PaymentDetails)?
                .Sections[0].Properties.First(property => property.Name == "servicePaymentTypeId").Value ?? 0L;
            var paymentType = (long)paymentTypeProperty;
            if (paymentType != 0)
            {
                parameters.Add(new KeyValuePair<string, object>("servicePaymentTypeId", paymentType));
            }
            // Adds one DocIds pair per selected document, with the id as a string, so the key
            // repeats once per document.
            ImmutableList<KeyValuePair<string, object>> documentIds = GetDocumentIds();
            parameters.AddRange(documentIds);

            try
            {
                _goods = await _transportServicesManager.GetPreCostAsync(parameters);
                // Only goods with a cost appear in the services carousel, while _goods keeps all
                // of them for the total and for CreateAsync.
                ServicesCarouselViewModel.Services = _goods
                    .Where(good => good.Cost.HasValue)
                    .Select(good => good.ToCostOfService());
            }
            catch (UnprocessableEntityException? unprocessableEntityException)
            {
                // Each failure clears _goods, which disables Continue and resets the total
                // display.
                _goods = null;
                await Dialog.ShowAsync(Strings.ErrorTitle, unprocessableEntityException.Message, "Ок");
            }
            catch (DocumentFailedToUpdateException? documentFailedToUpdateException)
            {
                _goods = null;
                await Dialog.ShowAsync(Strings.ErrorTitle, documentFailedToUpdateException.Message, "Ок");
            }
            catch (UserAccessDeniedException? accessDeniedException)
            {
                _goods = null;
                await accessDeniedException.HandleAndNavigateAsync(NavigationManager);
            }
            catch (Exception? ex)
            {
                _goods = null;
                await Dialog.ShowAsync(Strings.ErrorTitle, ex.Message, "Ок");
            }
            finally
            {
                // Runs after success or failure so the total and Continue reflect the new _goods.
                UpdateTotalCost();
                ContinueCommand.RaiseCanExecuteChanged();
            }
        }

        private ImmutableList<KeyValuePair<string, object>> GetDocumentIds()
        {
            return DocumentsSelectionSectionViewModel.SelectedDocuments?
                .Select(document => new KeyValuePair<string, object>("DocIds", document.Id.ToString())).ToImmutableList() ??
                   ImmutableList<KeyValuePair<string, object>>.Empty;
        }

        protected override bool IsAllGoodsNull()
        {
            // True when _goods is null, empty, or has no cost on any item.
            return _goods?.All(good => good.Cost == null) != false;
        }

        private void UpdateTotalCost()
        {
            if (_goods == null)
            {
                // With no pre-cost, the total is shown as a dash followed by the currency text.
                PriceNdsStringPresentation = "- " + Strings.CurrencyUahText;
                return;
            }

            // Sum skips null costs, so costs of 10, null and 5 total 15.
            var cost = _goods.Sum(x => x.Cost);
            UpdateTotalCost(cost);
        }

        private void UpdateCustomerInfo()
        {
            // The third argument tells UpdateProperty whether a customer is selected, for each of
            // the four customer fields.
            MetaData.UpdateProperty(CustomerAgentSelector.Customer?.Surname, "CustomerSurname",
                CustomerAgentSelector.Customer != null);
            MetaData.UpdateProperty(CustomerAgentSelector.Customer?.Name, "CustomerName",
                CustomerAgentSelector.Customer != null);
            MetaData.UpdateProperty(CustomerAgentSelector.Customer?.Patronymic, "CustomerPatronymic",
                CustomerAgentSelector.Customer != null);
            MetaData.UpdateProperty(CustomerAgentSelector.Customer?.PhoneNumber, "CustomerPhoneNumberFirst",
                CustomerAgentSelector.Customer != null);
            
            // agentId is always written, and customerAndReceiverDataMatch is reset to false on
            // every call.
            MetaData.UpdateProperty(CustomerAgentSelector.SelectedAgentId, "agentId");
            MetaData.UpdateProperty(false, "customerAndReceiverDataMatch");

            // Tells listeners that section data changed after the metadata writes.
            Messenger.Publish(new ServiceDocumentsSectionInfoUpdatedMessage(this));
        }
        
        private Task UpdateWdcsState()
        {
            var selectedDocumentsIds = DocumentsSelectionSectionViewModel.SelectedDocuments?.Select(document => document.Id).ToArray() ?? Array.Empty<long>();
            // After the WDC command finishes, a change for the Continue title is raised because
            // HasEmptyWdcs may now differ.
            return WdcSectionViewModel.GetWdcsCommand.ExecuteAsync(selectedDocumentsIds).ContinueWith(async _ =>
            {
                await RaisePropertyChanged(nameof(ContinueTitleStringPresentation));
            });
        }

        #endregion
    }
}
