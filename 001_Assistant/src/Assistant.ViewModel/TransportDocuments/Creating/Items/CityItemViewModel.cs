/*
 * Wraps a city entity as a searchable, selectable list item, showing its name and keeping its Id
 * as CityId.
 */
using Assistant.Data.Entities.Documents.Services.Delivery;
using Assistant.ViewModel.Abstract;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items;

public class CityItemViewModel : SearchableItemViewModel, ISelectableItemViewModel
{
    public CityItemViewModel(CityEntity entity, bool isSelected)
        : base(entity.Name, isSelected)
    {
        CityId = entity.Id;
    }

    public string CityId { get; }
}
