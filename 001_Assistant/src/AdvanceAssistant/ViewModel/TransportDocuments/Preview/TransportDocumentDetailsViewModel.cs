/*
 * Shows one transport service document and lets the user edit and resubmit it. InitializeAsync
 * calls ReloadServiceDocument, which fetches the document and metadata, refreshes WDC state, loads
 * candidate sale documents and rebuilds the section view models in Items. Section edits and WDC
 * changes run _updateCommand, which validates, builds parameters, optionally pre-calculates costs,
 * sends everything through CreateAsync and reloads on success. _serviceDetailsEntity and
 * _selectedDocuments are shared by all these steps. _selectedDocuments is the entity's own
 * DeliveryDocuments list, so documents added locally also appear on the entity.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Entities.Documents.Services.Delivery;
using Assistant.Data.Entities.Documents.Services.Metadata;
using Assistant.Data.Entities.User;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.Services;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Facades;
using Assistant.Managers;
using Assistant.Mappers;
using Assistant.Messages.Services;
using Assistant.NavigationArgs;
using Assistant.Resources;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.TransportDocuments.Abstract;
using Assistant.ViewModel.TransportDocuments.Creating;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Assistant.ViewModel.Abstract.Documents.ContextActions;

namespace Assistant.ViewModel.TransportDocuments.Preview;

public class TransportDocumentDetailsViewModel : BaseServiceDocumentsViewModel<DocumentItemEntity<ActionType>, IBaseDocumentEntity>
{
    private readonly ITransportServicesManager _transportServicesManager;
    private readonly IUserContext _userContext;
    /// <summary>
    /// Argument is needPreCalculate: true asks the server for fresh costs before saving, false
    /// reuses the costs already on the entity.
    /// </summary>
    private readonly ISafeAsyncCommand<bool> _updateCommand;
    private readonly IDocumentsCatalogManager _documentsCatalogManager;
    private readonly ITransportDocumentsSyncFacade _transportDocumentsSyncFacade;
    /// <summary>
    /// Null until the first load, which is why several members fall back to DocumentId or
    /// DocumentItemEntity.
    /// </summary>
    private ServicesDocumentEntity _serviceDetailsEntity;
    /// <summary>
    /// Sale documents not yet attached; passed to the selection screen and replaced by whatever it
    /// returns.
    /// </summary>
    private IList<TransportDocumentsSelectableItemViewModel> _allDocuments;
    private List<DeliveryDocumentEntity>? _selectedDocuments;
    /// <summary>
    /// Created lazily by ContextActionsAwareViewModel; use that property rather than this field.
    /// </summary>
    private TransportDocumentContextActionsAwareViewModel<IDocumentItemEntity<ActionType>> _contextActionsAwareViewModel;

    public TransportDocumentDetailsViewModel(ITransportServicesManager transportServicesManager, IUserContext userContext,
        IDialog dialog,
        IDocumentsCatalogManager documentsCatalogManager, ITransportDocumentsSyncFacade transportDocumentsSyncFacade) : base(dialog)
    {
        _transportServicesManager = transportServicesManager;
        _userContext = userContext;
        _documentsCatalogManager = documentsCatalogManager;
        _transportDocumentsSyncFacade = transportDocumentsSyncFacade;
        Items = new SafeObservableCollection<MvxItemViewModel>();
        ToggleMenuCommand = new SafeCommand(ToggleMenu);
        _updateCommand = new SafeAsyncCommand<bool>(UpdateAsync);

        WdcSectionViewModel = new WdcSectionItemViewModel(transportServicesManager, Messenger, NavigationManager,
            LocalizationFacade);
    }

    public TransportDocumentContextActionsAwareViewModel<IDocumentItemEntity<ActionType>> ContextActionsAwareViewModel
    {
        get
        {
            // The reload callback ignores its arguments and runs ReloadCommand with false. The
            // item resolver prefers the navigation item and falls back to the loaded entity.
            _contextActionsAwareViewModel ??=
                new TransportDocumentContextActionsAwareViewModel<IDocumentItemEntity<ActionType>>
                    (Dialog,
                        _transportDocumentsSyncFacade,
                        null, (state, entity, _) => ReloadCommand.ExecuteAsync(false),
                        null,
                        (index) =>
                        {
                            IDocumentItemEntity<ActionType> documentItem = DocumentItemEntity;
                            return documentItem ?? _serviceDetailsEntity;
                        },
                        GetIndexFunc);

            // Only one document is shown here, so every entity maps to index 0.
            int GetIndexFunc(IDocumentItemEntity<ActionType> entity) => 0;

            return _contextActionsAwareViewModel;
        }
    }

    public WdcSectionItemViewModel WdcSectionViewModel { get; }

    /// <summary>
    /// Before the load completes, the name from the navigation item is used.
    /// </summary>
    public string Title => (_serviceDetailsEntity?.Name ?? DocumentItemEntity?.Name).GetDocumentFormattedTitle(true);

    public ISafeCommand ToggleMenuCommand { get; }

    public SafeObservableCollection<MvxItemViewModel> Items { get; }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        // Passing null forces a full fetch from the server rather than reuse of in-memory state.
        await ReloadServiceDocument(default);
    }

    /// <summary>
    /// Any section property change recomputes the total from the entity's current cost lines.
    /// </summary>
    protected override void OnSectionPropertyUpdated() => UpdateTotalCost();

    protected override Task CloseAsync()
    {
        // The loaded entity is returned as the navigation result, so the caller sees edits made
        // here.
        return NavigationManager.CloseAsync(this, _serviceDetailsEntity);
    }

    private void ToggleMenu()
    {
        // Menu requests are ignored until a document has been loaded.
        if (_serviceDetailsEntity != null)
        {
            ContextActionsAwareViewModel.CreateContextMenuCommand?.Execute(_serviceDetailsEntity);
        }
    }

    /// <summary>
    /// With a null argument the document, metadata and selected list are fetched anew. With a
    /// non-null argument the in-memory entity and _selectedDocuments are kept, so documents added
    /// locally are not lost.
    /// </summary>
    private async Task ReloadServiceDocument(ServicesDocumentEntity serviceDocumentEntity)
    {
        ViewModelState = ViewModelState.Busy;

        try
        {
            if (serviceDocumentEntity == null)
            {
                // After the first load the entity's own Id is used; before it, the DocumentId from
                // navigation.
                var documentTask = _transportServicesManager.GetDocumentAsync(_serviceDetailsEntity?.Id ?? DocumentId);
                var metadataTask = _transportServicesManager.GetMetadataAsync();

                // Both requests run in parallel; .Result below does not block because both tasks
                // have already completed.
                await Task.WhenAll(documentTask, metadataTask);

                _serviceDetailsEntity = documentTask.Result;
                MetaData = metadataTask.Result;
                _selectedDocuments = _serviceDetailsEntity.DeliveryDocuments;
            }

            // WDCs are refreshed before the sections are built, so WdcSectionViewModel is current
            // when added to Items.
            await UpdateWdcsStateAsync();

            // Sale documents are looked up by the agent's first phone, else the customer's first
            // phone number, together with the agent id.
            var saleDocuments = await _documentsCatalogManager.GetServiceSaleDocumentsAsync(_serviceDetailsEntity?.Agent?.Phones?.FirstOrDefault() ?? _serviceDetailsEntity?.Customer?.PhoneNumberFirst, _serviceDetailsEntity?.Agent?.PotamusAgentId);

            var selectedDocIds = _selectedDocuments?.Select(x => x.DocId).ToList();

            // Documents already attached are excluded, so the selection screen only offers new
            // ones.
            _allDocuments = saleDocuments.Where(document => !selectedDocIds.Contains(document.Id))
                                        .Select(document => new TransportDocumentsSelectableItemViewModel(document,
                                            selectedDocIds.Contains(document.Id), LocalizationFacade)).ToList();

            MetaData.FillMetaData(_serviceDetailsEntity);
            UpdateTotalCost();

            var isEditingAllowed = GetIsEditingAllowedState();

            // Created empty; its Services are assigned only after Items has been replaced.
            var costOfServicesViewModel =
                new ServiceDocumentsCarouselItemViewModel(Enumerable.Empty<CostOfServiceItemEntity>(), LocalizationFacade, true);

            // List order is display order. Each First call throws if MetaData lacks that category;
            // the general catch below then shows an error and closes the screen.
            var items = new List<MvxItemViewModel>()
            {
                new TransportDocumentInfoItemViewModel(_serviceDetailsEntity,
                    _serviceDetailsEntity.DocumentState.CompositeStateEntity.CompositeStatus, LocalizationFacade,
                    NavigationManager),
                new CustomerInfoItemViewModel(NavigationManager,
                    MetaData.First(x => x.Id == ServicesCreateCategoryType.ClientInfo), LocalizationFacade,
                    _updateCommand, _serviceDetailsEntity.Agent, false, isEditingAllowed),
                new DeliveryDocumentsCarouselItemViewModel(_selectedDocuments, LocalizationFacade, AddDocumentAsync, true, isEditingAllowed),
                WdcSectionViewModel,
                new DeliveryInfoItemViewModel(MetaData.First(x => x.Id == ServicesCreateCategoryType.DeliveryDetails),
                    NavigationManager, LocalizationFacade, _updateCommand, false, isEditingAllowed),
                costOfServicesViewModel,
                new PaymentInfoItemViewModel(NavigationManager, _serviceDetailsEntity.Payment,
                    MetaData.First(x => x.Id == ServicesCreateCategoryType.PaymentDetails), LocalizationFacade,
                    _updateCommand, isEditingAllowed)
            };

            await Items.ReplaceWithAsync(items);

            costOfServicesViewModel.Services = _serviceDetailsEntity.CostOfServices;

            await RaiseAllPropertiesChanged();
        }
        catch (UserAccessDeniedException exception)
        {
            // Access denial is handed to the extension, which also navigates away from this
            // screen.
            await exception.HandleAndNavigateAsync(NavigationManager, this);
        }
        catch (NotFoundException exception)
        {
            exception.Handle();
            // The message is filled with the document id and creation year, taken from the entity
            // when loaded and otherwise from navigation data.
            await Dialog.ShowAsync(Strings.ErrorTitle, string.Format(Strings.DocumentSearchManuallyNotFound, _serviceDetailsEntity?.Id ?? DocumentId, _serviceDetailsEntity?.DateOfCreation.Year ?? DocumentItemEntity?.DateOfCreation.Year));

            await NavigationManager.CloseAsync(this);
        }
        catch (TaskCanceledException exception)
        {
        }
        catch (Exception exception)
        {
            exception.Handle();
            await Dialog.ShowAsync(Strings.Ops, Strings.UnknownExceptionErrorText + System.Environment.NewLine + exception.Message);

            await NavigationManager.CloseAsync(this);
        }
        finally
        {
            // Runs on every path, including cancellation, so the busy state never sticks.
            ViewModelState = ViewModelState.Normal;
        }
    }

    private async Task AddDocumentAsync()
    {
        // The selection screen receives the current candidates. A null result means the user left
        // without confirming.
        var documents = (await NavigationManager
            .NavigateAsync<TransportDocumentsSelectViewModel, TransportDocumentsSelectNavigationArgs,
                IEnumerable<TransportDocumentsSelectableItemViewModel>>(new TransportDocumentsSelectNavigationArgs(_serviceDetailsEntity?.Agent?.Phones?.FirstOrDefault() ?? _serviceDetailsEntity?.Customer?.PhoneNumberFirst,
                    _serviceDetailsEntity?.Agent?.PotamusAgentId, _allDocuments, true)))?.ToList();

        if (documents == null)
        {
            return;
        }

        _allDocuments = documents;

        // Only items marked selected are converted; a null IsSelected counts as not selected.
        var selectedDocuments = _allDocuments.Where(document => document.IsSelected.GetValueOrDefault()).Select(x => x.Value.ToDeliveryDocument()).ToArray();

        _selectedDocuments.AddRange(selectedDocuments);

        // If every attached document already has its WDCs filled, the document is saved straight
        // away with pre-calculation. Otherwise a local reload follows. For example, adding one
        // Empty document triggers a reload, and UpdateWdcsStateAsync then requests WDCs for that
        // DocId.
        if (_selectedDocuments.All(document => document.FillStatus == WdcStatus.Filled))
        {
            await _updateCommand.ExecuteAsync(true);
        }
        else
        {
            await ReloadServiceDocument(_serviceDetailsEntity);
        }
    }

    /// <summary>
    /// Busy is set here and cleared by ContinueAsync's finally block, including when validation
    /// fails early.
    /// </summary>
    private async Task UpdateAsync(bool needPreCalculate)
    {
        ViewModelState = ViewModelState.Busy;

        if (await ContinueAsync(needPreCalculate, CancellationToken.None))
        {
            // After a successful save the screen refetches from the server, because ReloadCommand
            // passes false.
            await ReloadCommand.ExecuteAsync(false);
        }
    }

    /// <summary>
    /// Returns true only when documents are attached and no required, visible Calc-scope property
    /// in a shown section is empty. A section is shown when it is visible and not expandable, or
    /// when it is expanded.
    /// </summary>
    private bool CanContinue()
    {
        if (_selectedDocuments == null || _selectedDocuments.IsEmpty())
        {
            return false;
        }

        var emptyRequiredProperties = MetaData
            ?.SelectMany(category => category.Sections)
            .Where(section => section.Scopes.Contains(ServicesScope.Calc))
            .Where(section => section is { IsVisible: true, Expandable: false } || section.IsExpanded)
            .SelectMany(section => section.Properties.Where(property => property.Scopes.Contains(ServicesScope.Calc)))
            .Where(property => property.IsVisible && property.Required.GetValueOrDefault())
            .Where(property =>
                property.Value == null ||
                string.IsNullOrWhiteSpace(property.Value?.ToString())).ToArray();

        // A null MetaData yields false. For example, one required Calc property holding whitespace
        // gives length 1, which also yields false.
        return emptyRequiredProperties != null && emptyRequiredProperties.Length == 0;
    }

    /// <summary>
    /// Returns true only after CreateAsync completes. Each handled exception shows a dialog or
    /// navigates away and yields false.
    /// </summary>
    private async Task<bool> ContinueAsync(bool needPreCalculate, CancellationToken cancellationToken)
    {
        try
        {
            if (!CanContinue()) return false;

            var parameters = GetParameters();
            parameters.Add(new KeyValuePair<string, object>("DeliveryKind", (int)MetaData.SelectMany(c => c.Sections).ToImmutableList().GetDeliveryKind()));
            AddNameParametersToParametersWithId(parameters);
            AddTimeParameters(parameters);

            // Adds the loaded document's id and name so that the request refers to this document.
            AddRequiredUpdateParameters(parameters);

            // True when the WDC section has no empty WDCs.
            var wdcsState = !WdcSectionViewModel.HasEmptyWdcs;

            var dispatchDetails = needPreCalculate
                ? await GetDetailsPreCalculatedDataAsync()
                : _serviceDetailsEntity?.CostOfServices.Select(cost =>
                    new DeliveryCostEntity(cost.GoodId, cost.Articul, cost.GoodName, cost.Barcode, cost.Cost, cost.Discount, cost.ToPay));

            // Null collections are replaced with empty arrays, so the manager always receives
            // non-null arrays.
            await _transportServicesManager.CreateAsync(_selectedDocuments?.ToArray() ?? Array.Empty<DeliveryDocumentEntity>(),
                dispatchDetails?.ToArray() ?? Array.Empty<DeliveryCostEntity>(),
                WdcSectionViewModel.AllGoods?.ToArray() ?? Array.Empty<ServicesWdcEntity>(), wdcsState, parameters);

            return true;
        }
        catch (ValidationFailedException validationFailedException)
        {
            await validationFailedException.HandleValidationExceptionAsync(Dialog, MetaData);
        }
        catch (UnprocessableEntityException exception)
        {
            await Dialog.ShowAsync(Strings.ErrorTitle, exception.Message, "Ок");
        }
        catch (DocumentFailedToUpdateException exception)
        {
            await Dialog.ShowAsync(Strings.ErrorTitle, exception.Message, "Ок");
        }
        catch (DocumentFailedToCreateException exception)
        {
            await Dialog.ShowAsync(Strings.ErrorTitle, exception.Message, "Ок");
        }
        catch (UserAccessDeniedException exception)
        {
            await exception.HandleAndNavigateAsync(NavigationManager);
        }
        catch (Exception exception)
        {
            await Dialog.ShowAsync(Strings.ErrorTitle, exception.Message, "Ок");
        }
        finally
        {
            ViewModelState = ViewModelState.Normal;
        }

        return false;
    }

    private void AddRequiredUpdateParameters(List<KeyValuePair<string, object?>> parameters)
    {
        parameters.Add(new KeyValuePair<string, object>("docId", _serviceDetailsEntity.Id));
        parameters.Add(new KeyValuePair<string, object>("docName", _serviceDetailsEntity.Name));
    }

    /// <summary>
    /// Returns an empty list without calling the server when no documents are attached or any
    /// required PreCalc property is empty. Unlike CanContinue, only section expansion is checked
    /// here, not visibility.
    /// </summary>
    private async Task<IImmutableList<DeliveryCostEntity>> GetDetailsPreCalculatedDataAsync()
    {
        if (_selectedDocuments == null || _selectedDocuments.IsEmpty() || MetaData
            .SelectMany(c => c.Sections).Where(section => !section.Expandable || section.IsExpanded)
            .SelectMany(section => section.Properties)
            .Where(property => property.Scopes.Contains(ServicesScope.PreCalc)).Where(property => property.Required.GetValueOrDefault()).Where(property =>
                property.Value == null || string.IsNullOrWhiteSpace(property.Value.ToString())).ToArray().Length != 0)
        {
            return ImmutableList<DeliveryCostEntity>.Empty;
        }

        var parameters = GetParameters();
        parameters.Add(new KeyValuePair<string, object>("DeliveryKind", (int)MetaData.SelectMany(c => c.Sections).ToImmutableList().GetDeliveryKind()));

        var documentIds = GetDocumentIds();

        // Each selected document adds a separate "DocIds" pair: documents 5 and 9 give DocIds="5"
        // and DocIds="9".
        parameters.AddRange(documentIds);

        return await _transportServicesManager.GetPreCostAsync(parameters);
    }

    private IImmutableList<KeyValuePair<string, object>> GetDocumentIds()
    {
        return _selectedDocuments
            ?.Select(document => new KeyValuePair<string, object>("DocIds", document.DocId.ToString()))
            .ToImmutableList() ?? ImmutableList<KeyValuePair<string, object>>.Empty;
    }

    private async Task UpdateWdcsStateAsync()
    {
        // Only documents whose fill status is Empty are sent, so WDCs are requested just for
        // documents still missing them.
        var docIds = _selectedDocuments?
            .Where(document => document.FillStatus == WdcStatus.Empty)
            .Select(document => document.DocId)
            .ToArray() ?? Array.Empty<long>();

        await WdcSectionViewModel.GetWdcsCommand.ExecuteAsync(docIds);
    }

    protected override void OnWdcUpdated(ServiceDocumentsWdcUpdatedMessage obj)
    {
        // The save is started without being awaited; the command handles the outcome.
        _updateCommand.ExecuteAsync(true);
    }

    /// <summary>
    /// Also true when nothing is loaded yet. An empty cost list counts as all null as well.
    /// </summary>
    protected override bool IsAllGoodsNull() => _serviceDetailsEntity?.CostOfServices.All(good => !good.Cost.HasValue) ?? true;

    private void UpdateTotalCost()
    {
        // Sum over nullable costs skips nulls: costs 100, null and 50 give 150, and an empty list
        // gives 0.
        var totalCost = _serviceDetailsEntity.CostOfServices.Select(cost =>
            new DeliveryCostEntity(cost.GoodId, cost.Articul, cost.GoodName, cost.Barcode, cost.Cost, cost.Discount, cost.ToPay)).Sum(cost => cost.Cost);

        UpdateTotalCost(totalCost);
    }

    private bool GetIsEditingAllowedState()
    {
        // Offline documents can never be edited, whatever the user's permissions.
        if (_serviceDetailsEntity?.IsOnline == false)
        {
            return false;
        }

        var writePermission = _userContext.GetCurrentUserPermissions().UserAccessPermissions
            ?.HasFlag(UserAccessPermission.ServiceDocumentWrite) == true;

        // Editing requires the composite status Created together with the ServiceDocumentWrite
        // permission. The status comes from the loaded entity, else from the navigation item.
        return (_serviceDetailsEntity?.DocumentState.CompositeStateEntity.CompositeStatus ??
                DocumentItemEntity?.DocumentState.CompositeStateEntity.CompositeStatus) == DocumentCompositeState.Created &&
            writePermission;
    }
}
