/*
 * A scan history row that can stand in while a scanned code is still being looked up. It then
 * shows a progress flag over an otherwise empty row.
 */
using Assistant.Data.Entities.Assortment.ScanHistories;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.Scan.Items;

public class LoadingScanHistoryItemViewModel : ScanHistoryItemViewModel
{
    private bool _isProductSearchInProgress;

    public LoadingScanHistoryItemViewModel(ILocalizationFacade localizationFacade, HistoryProductEntity entity, bool canAddToCartByPermission) : base(localizationFacade, entity, canAddToCartByPermission)
    {
        IsProductSearchInProgress = false;
    }

    /// <summary>
    /// Id is set to 0 and the product code is passed as DeleteTitle. No entity is set, so the
    /// entity-based properties come back null, empty or false.
    /// </summary>
    public LoadingScanHistoryItemViewModel(ILocalizationFacade localizationFacade, string productCode) : base(localizationFacade, default, productCode)
    {
        IsProductSearchInProgress = true;
    }

    public bool IsProductSearchInProgress
    {
        get => _isProductSearchInProgress;
        set => SetProperty(ref _isProductSearchInProgress, value);
    }
}
