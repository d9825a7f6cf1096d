using Assistant.Data.Entities.Documents.Services.Delivery;
using Assistant.ViewModel.Abstract;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items;

public class StreetItemViewModel : SearchableItemViewModel, ISelectableItemViewModel
{
    public StreetItemViewModel(StreetEntity entity, bool isSelected)
        : base(entity.Name, isSelected)
    {
        StreetId = entity.Id;
    }

    public string StreetId { get; }
}
