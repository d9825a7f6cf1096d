/*
 * A scan history row that can also be selected in a list; selection raises property change and is
 * the only addition.
 */
using Assistant.Data.Entities.Assortment.ScanHistories;
using Assistant.ViewModel.Abstract;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Scan.Items;

public class SelectableScanHistoryItemViewModel : ScanHistoryItemViewModel, ISelectableItemViewModel
{
    private bool isSelected;
    
    public SelectableScanHistoryItemViewModel(ILocalizationFacade localizationFacade, HistoryProductEntity entity, bool canAddToCartByPermission) : base(localizationFacade, entity, canAddToCartByPermission)
    {
    }

    public bool IsSelected
    {
        get => isSelected;
        set => SetProperty(ref isSelected, value);
    }
}
