/*
 * A selectable list row for one price tag format type, copying the type id and name and starting
 * selected when the format is marked preferred.
 */
using Assistant.Data.Entities.Documents.PriceLabels;
using Assistant.ViewModel.Abstract;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.PriceTags;

public class PriceTagItemViewModel : MvxItemViewModel, ISelectableItemViewModel
{
    private bool _isSelected;

    public PriceTagItemViewModel(PriceTagFormatEntity priceTagFormatEntity)
    {
        // The null-forgiving Value throws InvalidOperationException if FormatTypeId is null, so
        // every format passed in must carry a type id.
        Id = priceTagFormatEntity.FormatTypeId!.Value;
        Name = priceTagFormatEntity.Name;
        IsSelected = priceTagFormatEntity.IsPreferred;
    }

    public long Id { get; }

    public string Name { get; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }
}
